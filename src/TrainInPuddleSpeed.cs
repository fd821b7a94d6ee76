/*
 * While the train is in a Soil area, both of its speed caps are held at 4, and each frame it is
 * pushed back until its x velocity drops to 4 or below.
 */
using UnityEngine;

public class TrainInPuddleSpeed : MonoBehaviour {

    private TrainMove _trainMove;
    private bool addDragForce;
    private float frontMaxSpeed, backMaxSpeed;
    void Update()
    {
        // Once the drag turns off, it stays off until the next Soil entry, even if the train
        // speeds up again inside.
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
            // Both caps are 4 in the mud and get back the values they had on entry once it is left.
            frontMaxSpeed = _trainMove.frontMaxSpeed;
            backMaxSpeed = _trainMove.backMaxSpeed;
            _trainMove.frontMaxSpeed = 4;
            _trainMove.backMaxSpeed = 4;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Soil")
        {
            _trainMove.backMaxSpeed = backMaxSpeed;
            _trainMove.frontMaxSpeed = frontMaxSpeed;
        }
    }
}
