/*
 * Runs the shop screen. On start it takes over the music through SoundManager and hides two UI
 * overlay images. Each purchase handler passes one fixed product string to
 * GameBillingManager.purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {
	// Use this for initialization

	void Start () {
		//BGM再生中なら制御を奪ってBGMを再生
		SoundManager.Instance.StopBGM ();
		SoundManager.Instance.StopSE ();
		SoundManager.Instance.PlayBGM (SoundManager.bgm.BGM_MENU);

		// Both child paths must exist under this object; FindChild returns null for a missing
		// path, and the gameObject access on it would throw.
		transform.FindChild ("UI/Cover(Image)").gameObject.SetActive (false);
		transform.FindChild ("UI/Restore(Image)").gameObject.SetActive (false);
	}

	public void PurchaseGoods01(){
		GameBillingManager.purchase ("goods_01");
	}

	public void PurchaseGoods02(){
		GameBillingManager.purchase ("goods_02");
	}

	public void PurchaseGoods03(){
		GameBillingManager.purchase ("goods_03");
	}

	public void PurchaseBook(){
		GameBillingManager.purchase ("book");
	}

	public void Restore(){
	}
}
