/*
 * Shows a number of up to four decimal digits by swapping the material or GUI texture on up to
 * four display objects, one per digit place. Display splits the number into ones, tens, hundreds
 * and thousands at once. DisplayPlusPlus runs CoroutineDisplay instead, which counts up from zero
 * one step every two frames with a sound on each step, then settles on the final value and calls a
 * high-score routine. Both paths store the digits in the shared ValeurDe fields and pass each one
 * to SelectMaterial, which maps a digit from 0 to 9 to one of the Chifres materials.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class NumberDisplay : MonoBehaviour
{
    /// <summary>
    /// Material for digit 0. Chifres1 to Chifres9 follow the same pattern, and SelectMaterial picks
    /// among them by exact digit value. For GUI textures only their mainTexture is used.
    /// </summary>
    public Material Chifres0;

    public Material Chifres1;

    public Material Chifres2;

    public Material Chifres3;

    public Material Chifres4;

    public Material Chifres5;

    public Material Chifres6;

    public Material Chifres7;

    public Material Chifres8;

    public Material Chifres9;

    /// <summary>
    /// Put on the Mille object's renderer when its digit is 0, so a number below 1000 shows no
    /// leading zero in that place. The hundreds, tens and ones places never get it.
    /// </summary>
    public Material Void;

    /// <summary>
    /// Target object for the ones place. This field and TensDisplay, Cent and Mille may each be
    /// left null, and Display and CoroutineDisplay then skip that place.
    /// </summary>
    public GameObject OnesDisplay;

    public GameObject TensDisplay;

    public GameObject Cent;

    public GameObject Mille;

    /// <summary>
    /// Last ones digit computed. This field and the tens, hundreds and thousands fields below are
    /// overwritten by every Display call and every CoroutineDisplay step. They are floats but hold
    /// whole numbers from 0 to 9.
    /// </summary>
    private float ValeurDeUn;

    private float ValeurDeDix;

    private float ValeurDeCent;

    private float ValeurDeMille;

    /// <summary>
    /// Not read by the shown code. The constructor gives it a default of 666, and a value
    /// serialized on the component replaces that default when Unity loads it.
    /// </summary>
    public int LinkedLevelIndex;

    public NumberDisplay()
    {
        LinkedLevelIndex = 666;
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Sets all four digit places at once, with no animation or sound. Digits above the thousands
    /// place are dropped. Passing each value to SelectMaterial leaves any place with a null target
    /// untouched.
    /// </summary>
    public virtual void Display(object TheNumber)
    {
        // TheNumber is typed as object, so every operator here is resolved at run time for its
        // actual type; for an integer the divisions truncate. The results are unboxed as floats.
        ValeurDeUn = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Modulus", TheNumber, 10));
        // Each place is taken as (n mod 10^(k+1) − n mod 10^k) / 10^k. For 1234 this gives ones 4,
        // tens (34 − 4) / 10 = 3, hundreds (234 − 34) / 100 = 2 and thousands (1234 − 234) / 1000
        // = 1.
        ValeurDeDix = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Modulus", TheNumber, 100), RuntimeServices.InvokeBinaryOperator("op_Modulus", TheNumber, 10)), 10));
        ValeurDeCent = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Modulus", TheNumber, 1000), RuntimeServices.InvokeBinaryOperator("op_Modulus", TheNumber, 100)), 100));
        // Higher digits are lost: for 12345 the thousands digit is (2345 − 345) / 1000 = 2, and
        // the leading 1 is never shown.
        ValeurDeMille = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Modulus", TheNumber, 10000), RuntimeServices.InvokeBinaryOperator("op_Modulus", TheNumber, 1000)), 1000));
        if (OnesDisplay != null)
            SelectMaterial(OnesDisplay, ValeurDeUn);
        if (TensDisplay != null)
            SelectMaterial(TensDisplay, ValeurDeDix);
        if (Cent != null)
            SelectMaterial(Cent, ValeurDeCent);
        if (Mille != null)
            SelectMaterial(Mille, ValeurDeMille);
    }

    /// <summary>
    /// Starts the counting animation and returns at once. Each call starts its own coroutine, and
    /// all running coroutines write to the same display objects.
    /// </summary>
    public virtual void DisplayPlusPlus(object TheNumber)
    {
        StartCoroutine(CoroutineDisplay(TheNumber));
    }

    /// <summary>
    /// Steps through every integer from 0 up to Value − 1, showing each one and playing a tick
    /// sound. It then plays a closing sound, shows Value itself and triggers the high-score
    /// routine. If Value is 0 or less, the loop is skipped, and only the closing sound, the final
    /// digits and the high-score call happen.
    /// </summary>
    public virtual IEnumerator CoroutineDisplay(object Value)
    {
        int CurrentNumber = 0;
        // The comparison is resolved at run time because Value is an object, so any numeric type
        // that can be compared with an int works here.
        while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", CurrentNumber, Value)))
        {
            // Here the arithmetic is plain int math assigned to floats. For 57 this gives ones 7,
            // tens (57 − 7) / 10 = 5, and hundreds and thousands 0.
            ValeurDeUn = CurrentNumber % 10;
            ValeurDeDix = (CurrentNumber % 100 - CurrentNumber % 10) / 10;
            ValeurDeCent = (CurrentNumber % 1000 - CurrentNumber % 100) / 100;
            ValeurDeMille = (CurrentNumber % 10000 - CurrentNumber % 1000) / 1000;
            if (OnesDisplay != null)
                SelectMaterial(OnesDisplay, ValeurDeUn);
            if (TensDisplay != null)
                SelectMaterial(TensDisplay, ValeurDeDix);
            if (Cent != null)
                SelectMaterial(Cent, ValeurDeCent);
            if (Mille != null)
                SelectMaterial(Mille, ValeurDeMille);
            // The tick sound plays once per counted step, so a value of 30 plays it 30 times
            // before the closing sound.
            Reference.Find("AudioSource Collectible Increm").audio.Play();
            CurrentNumber++;
            // Two yields hold each number on screen for two frames. The whole count therefore
            // lasts about 2 × Value frames.
            yield return null;
            yield return null;
        }
        Reference.Find("AudioSource Collectible Increm Fin").audio.Play();
        // Jumps to the exact target after the loop. Value is unboxed as a 32-bit integer here,
        // although the loop compared it dynamically.
        CurrentNumber = RuntimeServices.UnboxInt32(Value);
        ValeurDeUn = CurrentNumber % 10;
        ValeurDeDix = (CurrentNumber % 100 - CurrentNumber % 10) / 10;
        ValeurDeCent = (CurrentNumber % 1000 - CurrentNumber % 100) / 100;
        ValeurDeMille = (CurrentNumber % 10000 - CurrentNumber % 1000) / 1000;
        if (OnesDisplay != null)
            SelectMaterial(OnesDisplay, ValeurDeUn);
        if (TensDisplay != null)
            SelectMaterial(TensDisplay, ValeurDeDix);
        if (Cent != null)
            SelectMaterial(Cent, ValeurDeCent);
        if (Mille != null)
            SelectMaterial(Mille, ValeurDeMille);
        // Calls CouroutineHighScore by name, through run-time lookup, on the Gestion component of
        // the WorldOperator object. It runs only once the counting has finished and the final
        // number is on screen.
        UnityRuntimeServices.Invoke(Reference.Find("WorldOperator").GetComponent("Gestion"), "CouroutineHighScore", new object[]{}, typeof(MonoBehaviour));
    }

    /// <summary>
    /// Shows one digit on Target. A Renderer gets the matching Chifres material, and a GUITexture
    /// gets that material's mainTexture; if Target has both, both are updated. A Value that equals
    /// none of 0 to 9 leaves Target unchanged.
    /// </summary>
    public virtual void SelectMaterial(object Target, object Value)
    {
        // Reads the renderer by name because Target is typed as object. Each branch below fetches
        // it again, sets material and pushes the change back through Target's renderer member.
        if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Target, "renderer"), null))
        {
            object digit = Value;
            // Value normally arrives as a float digit, and the equality is resolved at run time
            // against the int literals 0 to 9. A fractional digit would match no branch.
            if (RuntimeServices.EqualityOperator(digit, 0))
            {
                Material temp_Value = Chifres0;
                object temp_Target = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target, "material", temp_Value);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 1))
                {
                Material temp_Value = Chifres1;
                object temp_Target = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target, "material", temp_Value);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 2))
                {
                Material temp_Value = Chifres2;
                object temp_Target = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target, "material", temp_Value);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 3))
                {
                Material temp_Value = Chifres3;
                object temp_Target = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target, "material", temp_Value);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 4))
                {
                Material temp_Value = Chifres4;
                object temp_Target = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target, "material", temp_Value);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 5))
                {
                Material temp_Value = Chifres5;
                object temp_Target = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target, "material", temp_Value);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 6))
                {
                Material temp_Value = Chifres6;
                object temp_Target = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target, "material", temp_Value);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 7))
                {
                Material temp_Value = Chifres7;
                object temp_Target = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target, "material", temp_Value);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 8))
                {
                Material temp_Value = Chifres8;
                object temp_Target = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target, "material", temp_Value);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 9))
                {
                Material temp_Value = Chifres9;
                object temp_Target = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target, "material", temp_Value);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target)});
            }
            // Runs after the digit branch, so on Mille a zero first gets Chifres0 and is then
            // replaced by Void. With 0 this blanks only the thousands place, and the tens and
            // hundreds still show zeros.
            if (RuntimeServices.EqualityOperator(Target, Mille) && RuntimeServices.EqualityOperator(Value, 0))
            {
                Material temp_Value2 = Void;
                object temp_Target2 = UnityRuntimeServices.GetProperty(Target, "renderer");
                RuntimeServices.SetProperty(temp_Target2, "material", temp_Value2);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "renderer", temp_Target2)});
            }
        }
        // This second, independent check handles GUI-texture targets. Only the texture of each
        // Chifres material is copied, and the Void blanking above does not apply here.
        if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(Target, "guiTexture"), null))
        {
            object digit = Value;
            if (RuntimeServices.EqualityOperator(digit, 0))
            {
                Texture temp_texture = Chifres0.mainTexture;
                object temp_Target3 = UnityRuntimeServices.GetProperty(Target, "guiTexture");
                RuntimeServices.SetProperty(temp_Target3, "texture", temp_texture);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "guiTexture", temp_Target3)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 1))
                {
                Texture temp_texture = Chifres1.mainTexture;
                object temp_Target3 = UnityRuntimeServices.GetProperty(Target, "guiTexture");
                RuntimeServices.SetProperty(temp_Target3, "texture", temp_texture);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "guiTexture", temp_Target3)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 2))
                {
                Texture temp_texture = Chifres2.mainTexture;
                object temp_Target3 = UnityRuntimeServices.GetProperty(Target, "guiTexture");
                RuntimeServices.SetProperty(temp_Target3, "texture", temp_texture);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "guiTexture", temp_Target3)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 3))
                {
                Texture temp_texture = Chifres3.mainTexture;
                object temp_Target3 = UnityRuntimeServices.GetProperty(Target, "guiTexture");
                RuntimeServices.SetProperty(temp_Target3, "texture", temp_texture);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "guiTexture", temp_Target3)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 4))
                {
                Texture temp_texture = Chifres4.mainTexture;
                object temp_Target3 = UnityRuntimeServices.GetProperty(Target, "guiTexture");
                RuntimeServices.SetProperty(temp_Target3, "texture", temp_texture);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "guiTexture", temp_Target3)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 5))
                {
                Texture temp_texture = Chifres5.mainTexture;
                object temp_Target3 = UnityRuntimeServices.GetProperty(Target, "guiTexture");
                RuntimeServices.SetProperty(temp_Target3, "texture", temp_texture);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "guiTexture", temp_Target3)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 6))
                {
                Texture temp_texture = Chifres6.mainTexture;
                object temp_Target3 = UnityRuntimeServices.GetProperty(Target, "guiTexture");
                RuntimeServices.SetProperty(temp_Target3, "texture", temp_texture);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "guiTexture", temp_Target3)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 7))
                {
                Texture temp_texture = Chifres7.mainTexture;
                object temp_Target3 = UnityRuntimeServices.GetProperty(Target, "guiTexture");
                RuntimeServices.SetProperty(temp_Target3, "texture", temp_texture);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "guiTexture", temp_Target3)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 8))
                {
                Texture temp_texture = Chifres8.mainTexture;
                object temp_Target3 = UnityRuntimeServices.GetProperty(Target, "guiTexture");
                RuntimeServices.SetProperty(temp_Target3, "texture", temp_texture);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "guiTexture", temp_Target3)});
            }
            else
                if (RuntimeServices.EqualityOperator(digit, 9))
                {
                Texture temp_texture = Chifres9.mainTexture;
                object temp_Target3 = UnityRuntimeServices.GetProperty(Target, "guiTexture");
                RuntimeServices.SetProperty(temp_Target3, "texture", temp_texture);
                UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(Target, "guiTexture", temp_Target3)});
            }
        }
    }

    /// <summary>
    /// Awake calls the empty Main hook, so nothing is set up before the first Display or
    /// DisplayPlusPlus call.
    /// </summary>
    public virtual void Awake()
    {
        Main();
    }

    public virtual void Main()
    {
    }
}
