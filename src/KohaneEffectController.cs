/*
 * Plays status-effect particles on the character. Start caches the ParticleSystems under nine
 * named child objects, one array per effect. PlayEffect maps an EffectType to one of those arrays
 * and starts every system in it. Start must have run before PlayEffect, since the arrays are only
 * filled there.
 */
using UnityEngine;

public class KohaneEffectController : MonoBehaviour {

	/// <summary>
	/// Each array holds every ParticleSystem under one named child, including nested ones, so one
	/// effect can be several systems started together.
	/// </summary>
	ParticleSystem[] speedUpEffects;
	ParticleSystem[] jumpUpEffects;
	ParticleSystem[] timeUpEffects;
	ParticleSystem[] speedDownEffects;
	ParticleSystem[] jumpDownEffects;
	ParticleSystem[] timeDownEffects;
	ParticleSystem[] broomEffects;
	ParticleSystem[] doubleArrowEffects;
	ParticleSystem[] noDamageEffects;
	/// <summary>
	/// Only the DoubleArrow effect uses this screen-space Animator, in addition to its particles.
	/// </summary>
	[SerializeField]
	Animator doubleArrowScreenEffect;

	public enum EffectType{
		SpeedUp,
		SpeedDown,
		JumpUp,	
		JumpDown,
		TimeUp,
		TimeDown,
		Broom,
		DoubleArrow,
		NoDamage
	}
		
	// Use this for initialization
	void Start () {
		// FindChild returns null when no child has that name, and the chained
		// GetComponentsInChildren call then throws, so every one of these nine children must exist
		// under this transform.
		speedUpEffects = transform.FindChild("ef_speed_up_01").GetComponentsInChildren<ParticleSystem>();
		jumpUpEffects = transform.FindChild("ef_jump_up_01").GetComponentsInChildren<ParticleSystem>();
		timeUpEffects = transform.FindChild("ef_Time_up_01").GetComponentsInChildren<ParticleSystem>();
		speedDownEffects = transform.FindChild("ef_speed_down_01").GetComponentsInChildren<ParticleSystem>();
		jumpDownEffects = transform.FindChild("ef_Jump_down_01").GetComponentsInChildren<ParticleSystem>();
		timeDownEffects = transform.FindChild("ef_Time_down_01").GetComponentsInChildren<ParticleSystem>();
		broomEffects = transform.FindChild("ef_float_par_01").GetComponentsInChildren<ParticleSystem>();
		doubleArrowEffects = transform.FindChild("ef_Fastfwd_01").GetComponentsInChildren<ParticleSystem>();
		noDamageEffects = transform.FindChild("ef_invincible_par_01").GetComponentsInChildren<ParticleSystem>();
	}
	
	/// <summary>
	/// Only a value outside the declared enum members, such as a cast integer, reaches the default
	/// branch and plays nothing.
	/// </summary>
	public void PlayEffect(EffectType effectType){
		ParticleSystem[] effects = null;
		switch (effectType){
		case EffectType.JumpDown:
			effects = jumpDownEffects;
			break;
		case EffectType.JumpUp:
			effects = jumpUpEffects;
			break;
		case EffectType.SpeedDown:
			effects = speedDownEffects;
			break;
		case EffectType.SpeedUp:
			effects = speedUpEffects;
			break;
		case EffectType.TimeDown:
			effects = timeDownEffects;
			break;
		case EffectType.TimeUp:
			effects = timeUpEffects;
			break;
		case EffectType.Broom:
			effects = broomEffects;
			break;
		case EffectType.DoubleArrow:
			effects = doubleArrowEffects;
			// Plays the Animator state named "Show" on top of the particles; the Animator must be
			// assigned in the inspector or this line throws.
			doubleArrowScreenEffect.Play("Show");
			break;
		case EffectType.NoDamage:
			effects = noDamageEffects;
			break;
		default:
			return;
		}
		// If Start has not run yet, the chosen array is still null and this foreach throws.
		foreach(var effect in effects){
			effect.Play();
		}
	}
}
