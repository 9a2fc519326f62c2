/*
 * Restarts on the "Start" level keeping the current save name: Awake stores it, clears the scene
 * and loads the level, then Update passes it to that level's WorldOperator and destroys this
 * object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Reset : MonoBehaviour
{
    private string Slot;

    /// <summary>
    /// An empty Slot keeps Update idle until Awake stores a save name.
    /// </summary>
    public Reset() => this.Slot = string.Empty;

    public virtual void Update()
    {
        // This may be true only several frames after LoadLevel is called.
        if (this.Slot != string.Empty && Application.loadedLevelName == "Start" && Reference.Find("WorldOperator") != null)
        {
            UnityRuntimeServices.Invoke(Reference.Find("WorldOperator").GetComponent(typeof (MonoBehaviour)), "InitFromReset", new object[] { this.Slot }, typeof (MonoBehaviour));
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void Awake()
    {
        // Must run before LoadLevel so this object survives the scene change.
        Main();
        GameObject[] gameObjectArray;
        // With BoutonFinDeJeu present, Slot stays empty and no reset happens.
        if (Reference.Find("BoutonFinDeJeu") != null)
            return;
        object saveName = UnityRuntimeServices.GetProperty(Reference.Find("WorldOperator").GetComponent(typeof (MonoBehaviour)), "CurrentSaveName");
        if (!(saveName is string))
            saveName = RuntimeServices.Coerce(saveName, typeof (string));
        this.Slot = (string) saveName;
        gameObjectArray = UnityEngine.Object.FindObjectsOfType(typeof (GameObject)) as GameObject[];
        for (int index = 0; index < gameObjectArray.Length; ++index)
        {
            if (gameObjectArray[index] != this.gameObject && gameObjectArray[index].tag != "INDESTRUCTIBLE")
                UnityEngine.Object.Destroy(gameObjectArray[index]);
        }
        // Time scale persists across level loads, so it is reset here.
        Time.timeScale = 1f;
        Application.LoadLevel("Start");
    }

    public virtual void Main() => UnityEngine.Object.DontDestroyOnLoad(this);
}
