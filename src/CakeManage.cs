/*
 * Decorates train cars with cream when they pass a cake. Entry by the Player collects the
 * CreamManage components of the head, middle and rear bodies. Entry by a car's center tag sets
 * that car's cream kind to match this cake, replays the cake animation and bursts particles. The
 * center tags rely on the Player entry having filled the arrays first.
 */
using UnityEngine;

public class CakeManage : MonoBehaviour {

	#region kind
	public enum CakeKind
	{
		BrownCake,
		ChocolateCake,
		PinkCake,
		YellowCake
	}
	
	public CakeKind _cakeKind;
	#endregion
	
	private Animator anim;
    public ParticleSystem _leftParticleSystem;
    public ParticleSystem _rightParticleSystem;
	private CreamManage[] headBodyCream;
	private CreamManage[] middleBodyCream;
	private CreamManage[] rearBodyCream;
	private TrainMove _trainMove;

	void Start () {
		anim = GetComponent<Animator>();
		anim.enabled = true;
	}

    void ShowParticle()
    {
        _leftParticleSystem.startSpeed = 7f;
        // Above speed 7 the right burst matches the train's speed. Otherwise it stays at 7 and the
        // sound plays at 1.2 pitch.
        if (_trainMove.plySpeed > 7)
        {
            _rightParticleSystem.startSpeed = _trainMove.plySpeed;
            App.MgrAudio.MultPlay("mud_splat_cake", 1f, 1f);
        }
        else
        {
            _rightParticleSystem.startSpeed = 7f;
            App.MgrAudio.MultPlay("mud_splat_cake", 1f, 1.2f);
        }
        _leftParticleSystem.Play();
        _rightParticleSystem.Play();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            // Refetched on each Player entry, so the cream arrays always come from the current
            // train.
            _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
            headBodyCream = _trainMove.trainBodyHead.GetComponentsInChildren<CreamManage>();
            middleBodyCream = _trainMove.trainBodyMiddle.GetComponentsInChildren<CreamManage>();
            rearBodyCream = _trainMove.trainBodyRear.GetComponentsInChildren<CreamManage>();
        }
        if (col.tag == "TrainHeadCenter")
        {		
            CreatCream(headBodyCream);
            // Restarts the clip from time 0 even if it is already playing.
            anim.Play("Cake Animation", -1, 0f);
            ShowParticle();
        }
        if (col.tag == "TrainMiddleCenter")
        {		
            CreatCream(middleBodyCream);
            anim.Play("Cake Animation", -1, 0f);
            ShowParticle();
        }
        if (col.tag == "TrainRearCenter")
        {	
            CreatCream(rearBodyCream);
            anim.Play("Cake Animation", -1, 0f);
            ShowParticle();
        }
    }
	
	void CreatCream(CreamManage[] obj){
		for(int i=0;i<obj.Length;i++){
			// Maps each cake kind to the cream kind of the same name.
			switch(_cakeKind){
			case CakeKind.BrownCake:
				obj[i]._creamKind = CreamManage.CreamKind.Brown;		
				break;
			case CakeKind.ChocolateCake:
				obj[i]._creamKind = CreamManage.CreamKind.Chocolate;		
				break;
			case CakeKind.PinkCake:
				obj[i]._creamKind = CreamManage.CreamKind.Pink;		
				break;	
			case CakeKind.YellowCake:
				obj[i]._creamKind = CreamManage.CreamKind.Yellow;		
				break;
			}

			obj[i].ShowCream();
		}
	}

}
