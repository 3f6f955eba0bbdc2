/*
 * Base class for floor panels. A subclass sets kind in its Start and overrides OnRidden with its
 * reaction to the player. It builds that reaction from the shared helpers: a particle burst,
 * swapping this panel for a random flower panel, and recording a recovery position on the player.
 */
using UnityEngine;

public class Panel : MonoBehaviour {

	public enum KIND{
		NORMAL,
		JUMP_UP,
		JUMP_DOWN,
		SPEED_UP,
		SPEED_DOWN,
		ARROW_RANDOM,
		ARROW_LEFT,
		ARROW_UP,
		ARROW_DOWN,
		ARROW_RIGHT,
		ARROW_DOUBLE_UP,
		TIME_UP,
		TIME_DOWN,
		LIFE,
		DOKURO,
		Ice,
		COIN,
		LV_UP,
		MIDIUM_BOSS,
		BIG_BOSS,
		BROOM,
		RETURN,
		PLATINM_COIN,
		START,
		GOAL,
		PITFALL,
		BLANK,
		ARROW_DOUBLE_RIGHT,
		ARROW_DOUBLE_DOWN,
		ARROW_DOUBLE_LEFT,
		NO_DAMAGE,
		BEAM,
		MAX, // パネルの数
	}

	/// <summary>
	/// Stays at its default, NORMAL, until a subclass's Start assigns it, so GetKind before Start
	/// returns NORMAL.
	/// </summary>
	protected Panel.KIND kind;

	[SerializeField] protected GameObject prefabBatuPanel = null;
	[SerializeField] protected GameObject[] prefabFlowerPanels = null;

	[SerializeField] GameObject prefabParticle = null;

	public Panel.KIND GetKind(){
		return kind;
	}

	public virtual void OnRidden(GameObject player){
	}

	protected void ReplaceToFlowerPanel(){
		if(prefabFlowerPanels.Length == 0){
			return;
		}
		// Integer Random.Range excludes the upper bound, so any flower prefab may be chosen; if
		// that slot is null the panel is kept.
		int num = Random.Range(0, prefabFlowerPanels.Length);
		GameObject prefab = prefabFlowerPanels[num];
		if(prefab != null){
			GameObject flower = Instantiate(prefab, gameObject.transform.position, Quaternion.identity) as GameObject;
			// The flower takes this panel's parent, and its rotation is reset to match that
			// parent.
			flower.transform.parent = transform.parent;
			flower.transform.localRotation = Quaternion.identity;
			// Destroy is deferred to the end of the frame, so callers may still read this panel's
			// transform afterwards, as OnRidden overrides do in GetPanelPosition.
			Destroy(gameObject);
		}
	}

	// プレイヤーにリカバリ位置を伝える
	public virtual void GetPanelPosition(GameObject player){
		PlayerControl playerControl = player.GetComponent<PlayerControl>();
		// The player needs a PlayerControl component or this throws.
		playerControl.recoveryPanelPosition = this.transform.position;
	}
	
	// プレイヤーにリカバリ位置を伝える
	public virtual void GetPanelBeamPosition(GameObject player){
		PanelBeamMove panelBeamMove = player.GetComponent<PanelBeamMove>();
		panelBeamMove.recoveryPanelPosition = transform.position;
	}
	
	virtual protected void PlayEffect(){
		if(prefabParticle == null){
			return;
		}
		GameObject effect = Instantiate(prefabParticle, transform.position, prefabParticle.transform.localRotation) as GameObject;
		effect.transform.localScale = Vector3.one;
		// The effect is parented to the panel's parent rather than the panel, so it survives the
		// panel being replaced.
		effect.transform.SetParent(transform.parent);

		ParticleSystem[] particleSystems = effect.transform.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in particleSystems){
			particle.Play();
		}
	}
}
