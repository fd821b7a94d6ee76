/*
 * Shows cream and, for pink, sweets on a train car in a chosen color. When the car touches water,
 * the showing fades over one second, then hides and restores full colors for the next ShowCream.
 */
using UnityEngine;
using System.Collections;

public class CreamManage : MonoBehaviour {
	#region　Cream Kind
	public enum CreamKind
	{
		Brown,
		Chocolate,
		Pink,
		Yellow
	}
	
	public CreamKind _creamKind;

	#endregion
	
	private Color myColor;
	private GameObject cream;
	private GameObject sweet;
	private SpriteRenderer[] _creamSR;
	private SpriteRenderer[] _sweetSR;
	private bool isShow = false;

	// Use this for initialization
	void Start () {
		cream = transform.FindChild("Cream").gameObject;
		sweet = transform.FindChild("Sweet").gameObject;
		// Children are activated first because GetComponentsInChildren skips inactive objects by
		// default.
		cream.SetActive(true);
		sweet.SetActive(true);
		_creamSR = cream.GetComponentsInChildren<SpriteRenderer>();
		_sweetSR = sweet.GetComponentsInChildren<SpriteRenderer>();
		
		cream.SetActive(false);
		sweet.SetActive(false);
	}
	
	public void ShowCream(){
		
		switch(_creamKind){
		case CreamKind.Brown:
			// Brown, Pink and Yellow share one tint; only Chocolate differs.
			myColor = new Color(1f,0.96f,0.95f,1);
			cream.SetActive(true);
			sweet.SetActive(false);
			break;
		case CreamKind.Chocolate:
			myColor = new Color(1f,0.686f,0.466f,1);
			cream.SetActive(true);
			sweet.SetActive(false);
			break;
		case CreamKind.Pink:
			myColor = new Color(1f,0.96f,0.95f,1);
			cream.SetActive(true);
			sweet.SetActive(true);
			break;	
		case CreamKind.Yellow:
			myColor = new Color(1f,0.96f,0.95f,1);
			cream.SetActive(true);
			sweet.SetActive(false);
			break;
		}
		
		for(int i=0;i<_creamSR.Length;i++){
			_creamSR[i].color = myColor;
		}

		// Lets water wash the cream away only once per showing.
		isShow = true;
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag == "Water" && isShow){
			StartCoroutine("DisappearCreams");
			isShow = false;
		}
	}
	IEnumerator DisappearCreams(){
		int i=0;
		while(i<_creamSR.Length){
			TweenAlpha.Begin(_creamSR[i].gameObject,1f,0);
			i++;
		}
		// Sweets are faded only for Pink, the one kind that turns them on.
		if(_creamKind == CreamKind.Pink){
			int n=0;
			while(n<_sweetSR.Length){
				TweenAlpha.Begin(_sweetSR[n].gameObject,1f,0);
				n++;
			}
		}
		
		yield return new WaitForSeconds(1f);
		
		// After the fade, hides the cream and resets its tint, so the next showing is fully
		// opaque.
		cream.SetActive(false);
		int x=0;
		while(x<_creamSR.Length){
			_creamSR[x].color = myColor;
			x++;
		}
		
		if(_creamKind == CreamKind.Pink){
			sweet.SetActive(false);
			int j=0;
			while(j<_sweetSR.Length){
				_sweetSR[j].color = new Color(1f,1f,1f,1f);
				j++;
			}
		}
	}
}
