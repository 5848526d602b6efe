/*
 * Shows a combo count that rises about two units per frame at 60 fps and hides itself after one
 * second. Init must run before SetStart, because it caches the three digit images.
 */
using UnityEngine;
using UnityEngine.UI;

public class Combo : MonoBehaviour {
	private string		state				= "none";
	private float		time;
	private GameObject[]	cNumObjList;
	private Image[]			cNumImageList;

	// Use this for initialization
	public void Init () {
		cNumObjList		= new GameObject[] { transform.FindChild("Cnum0").gameObject, transform.FindChild("Cnum1").gameObject, transform.FindChild("Cnum2").gameObject };
		cNumImageList	= new Image[] { transform.FindChild("Cnum0").GetComponent<Image>(), transform.FindChild("Cnum1").GetComponent<Image>(), transform.FindChild("Cnum2").GetComponent<Image>() };
	}
	
	// Update is called once per frame
	void Update () {
		if (state == "move")
		{
			transform.localPosition += new Vector3(0, 2 * Time.deltaTime * 60);
			if (time >= 1)
			{
				gameObject.SetActive(false);
				state = "none";
			}
			time += Time.deltaTime;
		}
	}

	/// <summary>
	/// Digits show from the first nonzero one, starting at x 40 and spaced 50 apart, so combo 25
	/// shows 2 at x 40 and 5 at x 90. A combo of 1 or 0 shows no digits.
	/// </summary>
	public void SetStart(int combo)
	{
		state	= "move";
		time	= 0;
		bool visible = false;
		string comboStr = combo.ToString().PadLeft(3, '0');
		for (int i = 0; i < 3; i++)
		{
			string str = comboStr.Substring(i, 1);
			if (str != "0")
			{
				visible = true;
			}
			if (combo == 1)
			{
				visible = false;
			}
			if (visible != cNumObjList[i].activeSelf)
			{
				cNumObjList[i].SetActive(visible);
			}
			if (visible)
			{
				cNumImageList[i].sprite = ResourceSprite.Instance.comboNumList[int.Parse(str)];
				cNumObjList[i].transform.localPosition = new Vector3(50 * (combo.ToString().Length - 3 + i) + 40, 0);
			}
		}
	}
}
