using UnityEngine;

public class TrainInPuddleSpeed : MonoBehaviour {

    private TrainMove _trainMove;
    private bool addDragForce;
    void Update()
    {
        // Braking force is pushed every frame until the head's x speed drops to 4, then it stops
        // for good until Soil is entered again.
        if (addDragForce)
        {
            if (_trainMove.actualVelocity.x > 4)
            {
                //阻力移动
                _trainMove.TrainAddRelativeForce(-Vector2.right * 200f, 1);
            }
            else
            {
                addDragForce = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Soil")
        {
            _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
            addDragForce = true;
            // Both caps are set to 4 on entry and exit alike, so the cap stays at 4 after leaving
            // the mud.
            _trainMove.frontMaxSpeed = 4;
            _trainMove.backMaxSpeed = 4;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Soil")
        {
            _trainMove.backMaxSpeed = 4;
            _trainMove.frontMaxSpeed = 4;
        }
    }
}
