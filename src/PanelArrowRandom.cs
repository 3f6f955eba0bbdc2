/*
 * Arrow panel whose direction is drawn once in Start. Four equally likely kinds are possible: up,
 * down, left and right. Riding it plays a particle prefab matching the drawn direction, turns the
 * panel into a flower and records the recovery position. Since kind is the drawn direction,
 * GetKind never returns ARROW_RANDOM for this panel.
 */
using UnityEngine;

public class PanelArrowRandom : Panel {
	[SerializeField] GameObject prefabParticleForward = null;
	[SerializeField] GameObject prefabParticleBack = null;
	[SerializeField] GameObject prefabParticleLeft = null;
	[SerializeField] GameObject prefabParticleRight = null;

	// Use this for initialization
	void Start () {
		
		// Integer Random.Range returns 0 to 3, so one of the four cases always sets kind.
		switch(Random.Range(0, 4)){
			case 0:
				kind = KIND.ARROW_UP;
				break;
			case 1:
				kind = KIND.ARROW_DOWN;
				break;
			case 2:
				kind = KIND.ARROW_LEFT;
				break;
			case 3:
				kind = KIND.ARROW_RIGHT;
				break;
		}
	}
	
	override public void OnRidden(GameObject player){
		PlayEffect();
		ReplaceToFlowerPanel();
		GetPanelPosition(player);
	}
	
	/// <summary>
	/// Replaces the base effect, which uses prefabParticle, with the prefab for the drawn
	/// direction. The spawning steps are otherwise the same as in the base.
	/// </summary>
	override protected void PlayEffect(){
		GameObject prefab = null;
		switch(kind){
		case KIND.ARROW_UP:
			prefab = prefabParticleForward;
			break;
		case KIND.ARROW_DOWN:
			prefab = prefabParticleBack;
			break;
		case KIND.ARROW_LEFT:
			prefab = prefabParticleLeft;
			break;
		case KIND.ARROW_RIGHT:
			prefab = prefabParticleRight;
			break;
		}
		
		// A direction whose prefab is not assigned plays no effect, but the panel is still
		// replaced.
		if(prefab == null){
			return;
		}

		GameObject effect = Instantiate(prefab, transform.position, prefab.transform.localRotation) as GameObject;
		effect.transform.localScale = Vector3.one;
		effect.transform.SetParent(transform.parent);
		
		ParticleSystem[] particleSystems = effect.transform.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in particleSystems){
			particle.Play();
		}

	}
}
