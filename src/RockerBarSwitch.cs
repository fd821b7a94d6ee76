/*
 * A lever the player drags to switch a track between two states. Start uses _counter.count to pick
 * the first side, sets the lever pose and runs the matching body rotation and SwitchRoadManage
 * coroutine. During a drag the lever either follows the finger (while isInto) or, on a quick
 * horizontal swipe, tweens to ±135° and flips _rockerBarState. At the end of each gesture
 * callback, a changed state is applied once.
 */
using UnityEngine;

public class RockerBarSwitch : MonoBehaviour {
	public enum RockerBarState
	{
		Right, Left
	}
	public RockerBarState _rockerBarState = RockerBarState.Left;

	public SwitchRoadManage _SwitchRoadManage;
	public BodyRotation _bodyRotation;
	public Counter _counter;
	private bool isInto;

	TweenScale rockerBarTween;
	Vector2 rockerBarPos;
	Vector2 Up;
	/// <summary>
	/// Record which side has already been applied, so the switch actions run only when the state
	/// changes.
	/// </summary>
	bool isRight,isLeft;
	private DragPullRing _dragPullRing;
	void Start ()
	{
		_dragPullRing = GameObject.FindWithTag ("PullRing").GetComponent<DragPullRing> ();
		// A count above 0.5 starts on Right with the lever at -45°; otherwise it starts on Left at
		// 45°.
		if (_counter.count > 0.5f) {
			_rockerBarState=RockerBarState.Right;
			isRight=true;
			isLeft=false;
			transform.rotation = Quaternion.Euler (0, 0, -45f); 
			_bodyRotation.RotationRevert ();
			StartCoroutine(_SwitchRoadManage.SomethingAfterBarRight ());
		} else {
			_rockerBarState=RockerBarState.Left;
			isLeft=true;
			isRight=false;
			transform.rotation = Quaternion.Euler (0, 0, 45f); 
			_bodyRotation.RotationPlay ();
			StartCoroutine(_SwitchRoadManage.SomethingAfterBarLeft ());
		}

		rockerBarTween = GetComponent<TweenScale> ();
		rockerBarTween.enabled = false;
		UIEventListener.Get (gameObject).onDragOver += delegate {
			isInto = true;
			if(isInto){
				_dragPullRing.PullRingJoin();
			}
			rockerBarTween.enabled = false;
		};
		UIEventListener.Get (gameObject).onDragOut += delegate {
			isInto=false;
			// Euler z is in 0 to 360, so above 180 is a negative tilt: the lever snaps to -135
			// (Left), otherwise to 135 (Right).
			if (transform.localRotation.eulerAngles.z > 180) {
				TweenRotation.Begin(gameObject,0.2f,Quaternion.Euler(0,0,-135f));
				_rockerBarState=RockerBarState.Left;
			} else {
				_rockerBarState=RockerBarState.Right;
				TweenRotation.Begin(gameObject,0.2f,Quaternion.Euler(0,0,135f));
			}
		};
	}

	/// <summary>
	/// Turns the scale tween on; drag-over and swipes turn it off again.
	/// </summary>
	public void RockerBarTweenPlay(){
		rockerBarTween.enabled = true;
	}

	void OnDragBarMove (DragGesture gesture)
	{
		var phase = gesture.Phase;
		var fingerPosition = gesture.Position;
		if (phase == ContinuousGesturePhase.Started || phase == ContinuousGesturePhase.Updated) {
			var ScreenPos = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			Vector2 DownPos = ScreenPos;

			// Points straight up from the screen bottom, so angles are measured against vertical.
			Up = new Vector2 (0, ScreenPos.y);
			float dis = Vector2.Distance (fingerPosition, ScreenPos);
			// ang is 0 to 180 degrees; ang <= 45 and dis < 400 keep the finger in a 90° cone above
			// the lever and near it.
			float ang = Vector2.Angle (fingerPosition - DownPos, Up); //夹角

			if (isInto) {
				if ( ang <= 45 && dis<400f) {
					float _angle;
					// The finger's side picks the sign: up-right at ang 30 gives -210 (same as
					// 150), up-left at 30 gives -150.
					if(fingerPosition.x>=ScreenPos.x)
						_angle=-ang-180;
					else
						_angle=ang-180;

					transform.localRotation=Quaternion.Euler(0,0,_angle);
				}
			}else  if (ang <= 45 && dis<400f) {
				// Swipe mode: more than 40 to the right with little downward motion flips Left to
				// Right; the next block mirrors it.
				if (gesture.DeltaMove.x > 40f && gesture.DeltaMove.y > -10f && _rockerBarState==RockerBarState.Left) {
					TweenRotation.Begin (gameObject, 0.2f, Quaternion.Euler (0, 0, 135f)); 
					_rockerBarState = RockerBarState.Right;
					_dragPullRing.PullRingJoin();
					rockerBarTween.enabled = false;
				}
				if (gesture.DeltaMove.x < -40f && gesture.DeltaMove.y > -10f && _rockerBarState==RockerBarState.Right) {
					TweenRotation.Begin (gameObject, 0.2f, Quaternion.Euler (0, 0, -135f)); 
					_rockerBarState = RockerBarState.Left;
					_dragPullRing.PullRingJoin();
					rockerBarTween.enabled = false;
				}
			}
		}


		// Runs once per state change, because isRight and isLeft block repeats until the other
		// side is chosen; the sound plays only when isWork is set.
		if (_rockerBarState == RockerBarState.Right) {
			if (!isRight) {
				_bodyRotation.RotationRevert ();
				StartCoroutine(_SwitchRoadManage.SomethingAfterBarRight ());
				if(_SwitchRoadManage.isWork)
					App.MgrAudio.MultPlay("track_change");
				isRight=true;
				isLeft=false;
			}
		}else if (_rockerBarState == RockerBarState.Left) {
			if (!isLeft) {
				_bodyRotation.RotationPlay ();
				StartCoroutine(_SwitchRoadManage.SomethingAfterBarLeft ());
				if(_SwitchRoadManage.isWork)
					App.MgrAudio.MultPlay("track_change");
				isLeft=true;
				isRight=false;
			}
		}
	}

}
