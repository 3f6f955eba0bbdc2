/*
 * Tracks remaining lives, starting at 3 plus a costume bonus read from SaveManager, and shows them
 * as icon objects. A saved stand flag absorbs one loss.
 */
using UnityEngine;

public class MyLife : MonoBehaviour
{
	public const int life_max = 5;		// 最大 5
	public const int life_ini_max = 3;	// 3

	public GameObject[] life_image;
	public int nokori_life;				// 残機

	// Use this for initialization
	void Start()
	{
		Initialize();
	}

	private void Initialize()
	{
		nokori_life = life_ini_max + SaveManager.loadCostumePowreLife();	// 初期設定
		RefreshIcon();
	}

	// 残機をプラス
	public void PlusLife()
	{
		if(nokori_life < life_max) {
			nokori_life ++;
		}
		RefreshIcon();
	}

	// 残機をマイナス
	public void LostLife()
	{
		// While the stand flag is set, no life is taken and the icons are left as they are; the
		// flag is deleted instead.
		if(SaveManager.loadGetSelectStand() == false) {
			if(nokori_life > 0) {
				nokori_life -=1;
			}
			RefreshIcon();
		}
		else {
			SaveManager.deletGetSelectStand();
		}
	}

	// コンティニュー時の残機を +1 ゲーム終了処理が終わっているので、再びゲームスタートしてリフレッシュする
	public void Continue()
	{
		if(nokori_life <= 0) {
			PlusLife();
		}
	}

	private void RefreshIcon()
	{
		int lifeImageIndex = 0;
		foreach(GameObject life in life_image)
		{
			bool isShowImage = false;
			// Shows one icon fewer than the life count: with 3 lives, only icons 0 and 1 are
			// active.
			if(lifeImageIndex + 1 < nokori_life)
			{
				isShowImage = true;
			}
			life.SetActive(isShowImage);
			lifeImageIndex++;
		}

	}

	public bool IsZero()
	{
		return (nokori_life <= 0);
	}
}
