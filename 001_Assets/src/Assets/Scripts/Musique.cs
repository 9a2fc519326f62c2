/*
 * Serializable entry pairing an audio track with a level and lock flag.
 */
using UnityEngine;






[System.Serializable]

public class Musique{

	

	public AudioSource Piste;

	public int Level;

	public bool Locked;

}
