/*
 * Serializable record pairing an action id with a description and a numeric value.
 */
using System;

[Serializable]
public class Action
{
	public int idAction;

	public string Description;

	public float ValeurNumerique;

}
