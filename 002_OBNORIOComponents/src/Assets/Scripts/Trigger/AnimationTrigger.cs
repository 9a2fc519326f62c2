/*
 * Holds Animation components that play while an object named "Perso" is inside this trigger
 * collider and stop when it leaves. A target is accepted only if it has clips and plays
 * automatically, and its playAutomatically is then switched off so it waits for the trigger. Most
 * loops remove null or clipless entries while iterating. Each Awake refreshes the shared list of
 * every trigger in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("OBNORIO/Animation Trigger")]
[RequireComponent(typeof(Collider))]
public class AnimationTrigger : MonoBehaviour
{
	static public AnimationTrigger[] allTriggers;
	public List<Animation> targets = new List<Animation>();
	
	public void AddTarget(Animation a_target)
	{
		// The playAutomatically requirement means an animation already claimed by another trigger,
		// with the flag switched off, is not added again.
		if(a_target.GetClipCount() > 0 && a_target.playAutomatically && !targets.Contains(a_target))
		{
			a_target.playAutomatically = false;
			targets.Add(a_target);
		}
	}
	
	/// <summary>
	/// Restores playAutomatically on every target before forgetting them.
	/// </summary>
	public void RemoveTargets()
	{
		foreach(Animation anim in targets)
		{
			anim.playAutomatically = true;
		}
		targets.Clear();
	}
	
	public void GetAnimationsInCollider()
	{
		Animation[] anims = FindObjectsOfType(typeof(Animation)) as Animation[];
		for(int i=0;i<anims.Length;++i)
		{
			// Tests only the animation's pivot position against the collider's axis-aligned
			// bounds, not the collider's exact shape.
			if(collider.bounds.Contains(anims[i].transform.position))
			{
				AddTarget(anims[i]);
			}
		}
	}
	
	[ContextMenu("Get Animations in Selection")]
	public void GetSelectedAnimations()
	{
		
	}
	
	public void CleanTargets()
	{
		int i = 0;
		// The index advances only when nothing is removed, so the entry shifted into slot i is
		// checked next.
		while(i < targets.Count)
		{
			if(	targets[i] == null ||
				(targets[i] != null && targets[i].clip == null))
			{
				targets.RemoveAt(i);
			}
			else
			{
				++i;
			}
		}
	}
	
	public bool playAutomatically
	{
		get
		{
			// Reports the first target's setting, or false when the list is empty or the first
			// entry is null.
			return targets.Count > 0 && targets[0] != null ? targets[0].playAutomatically : false;
		}
		set
		{
			// The comparison uses only the first target, so other targets with differing values
			// are left unchanged when it already matches.
			if(value != playAutomatically)
			{
				int i = 0;
				while(i < targets.Count)
				{
					if(	targets[i] != null &&
						targets[i].clip != null )
					{
						targets[i].playAutomatically = value;
						++i;
					}
					else
					{
						targets.RemoveAt(i);
					}
				}
			}
		}
	}
	
	public AnimationCullingType cullingType
	{
		get
		{
			// Reports the first target's culling type, or AlwaysAnimate when the list is empty or
			// the first entry is null.
			return targets.Count > 0 && targets[0] != null ? targets[0].cullingType : AnimationCullingType.AlwaysAnimate;
		}
		set
		{
			if(value != cullingType)
			{
				int i = 0;
				while(i < targets.Count)
				{
					if(	targets[i] != null &&
						targets[i].clip != null )
					{
						targets[i].cullingType = value;
						++i;
					}
					else
					{
						targets.RemoveAt(i);
					}
				}
			}
		}
	}
	
	public void PlayAnimations()
	{
		int i = 0;
		while(i < targets.Count)
		{
			if(	targets[i] != null &&
				targets[i].clip != null )
			{
				// Plays each target's default clip by name.
				targets[i].Play(targets[i].clip.name);
				++i;
			}
			else
			{
				targets.RemoveAt(i);
			}
		}
	}
	public void PauseAnimations()
	{
		int i = 0;
		while(i < targets.Count)
		{
			if(	targets[i] != null &&
				targets[i].clip != null )
			{
				targets[i].Stop();
				++i;
			}
			else
			{
				targets.RemoveAt(i);
			}
		}
	}
	
	public void UpdateValues(object param)
	{
		UpdateValues((bool)param);
	}
	
	void Awake()
	{
		// Stops every target at load so nothing animates until the trigger is entered.
		PauseAnimations();
		allTriggers = FindObjectsOfType(typeof(AnimationTrigger)) as AnimationTrigger[];
	}
	
	void OnDrawGizmosSelected()
	{
		int i = 0;
		while(i < targets.Count)
		{
			// Drawing the selection gizmo also prunes null and clipless entries from the list.
			if(	targets[i] != null &&
				targets[i].clip != null )
			{
				Gizmos.color = Color.yellow;
				Gizmos.DrawLine(transform.position, targets[i].transform.position);
				++i;
			}
			else
			{
				targets.RemoveAt(i);
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Matches the entering object by its exact name, not by tag or component.
		if(other.name == "Perso")
		{
			PlayAnimations();
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.name == "Perso")
		{
			PauseAnimations();
		}
	}
}
