/*
 * Sets up a train selection screen: on start it plays one of three looping tracks chosen at random
 * and gives each of four train sprites a click handler. The blue train can be picked at once; red,
 * orange and green first ask the unlock manager and go on only when it returns true. A pick stores
 * the train name under the TrainName PlayerPrefs key, plays that train's particle system and calls
 * ColliderFlase, which loads SelectMap and disables every train collider. TrainLock greys or
 * restores the three lockable trains, the train array, particles 1 onward and the lock icons.
 */
using System;

using UnityEngine;

public class SelectTrain : MonoBehaviour
{

    public GameObject blueTrain;//蓝色火车
    public GameObject redTrain;//红色火车
    public GameObject orangeTrain;//橙色火车
    public GameObject greenTrain;//绿色火车
    public GameObject[] train;//解锁的火车头
    /// <summary>
    /// Index order follows the click handlers: 0 blue, 1 red, 2 orange, 3 green, so the array needs
    /// at least four entries.
    /// </summary>
    public ParticleSystem[] _particle;
    public GameObject[] m_Lock; //锁


    private void Start()
    {
        // Integer Random.Range excludes its maximum, so randBGM is 1, 2 or 3 and the track is
        // sohappy_loop1 to sohappy_loop3.
        int randBGM = UnityEngine.Random.Range(1, 4);//随机背景音
        App.MgrAudio.Play("sohappy_loop"+randBGM, true, 1f, 1f);

        //绑定火车选择事件 
        UIEventListener.Get(blueTrain).onClick += go =>
        {
            App.MgrTool.TweenShake(blueTrain, 0);//按钮震动反馈
            PlayerPrefs.SetString("TrainName", "BlueTrain");
            _particle[0].Play();
            ColliderFlase();
        };
        UIEventListener.Get(redTrain).onClick += go =>
        {
            App.MgrTool.TweenShake(redTrain, 0);
            // When CheckUnlock returns false the handler stops here, so no TrainName is saved, no
            // particle plays and the colliders stay enabled for another try. The lambda it
            // receives calls TrainLock(false).
            if (!(App.MgrUnlock.CheckUnlock(() => TrainLock(false), null)))//(回调，解锁不成功时开关不执行)
            {
                return;
            }
            PlayerPrefs.SetString("TrainName", "RedTrain");
            _particle[1].Play();
            ColliderFlase();
        };
        UIEventListener.Get(orangeTrain).onClick += go =>
        {
            App.MgrTool.TweenShake(orangeTrain, 0);
            if (!(App.MgrUnlock.CheckUnlock(() => TrainLock(false), null)))//(回调，解锁不成功时开关不执行)
            {
                return;
            }
            PlayerPrefs.SetString("TrainName", "OrangeTrain");
            _particle[2].Play();
            ColliderFlase();

        };
        UIEventListener.Get(greenTrain).onClick += go =>
        {
            App.MgrTool.TweenShake(greenTrain, 0);
            if (!(App.MgrUnlock.CheckUnlock(() => TrainLock(false), null)))//(回调，解锁不成功时开关不执行)
            {
                return;
            }
            PlayerPrefs.SetString("TrainName", "GreenTrain");
            _particle[3].Play();
            ColliderFlase();

        };
    }
    /// <summary>
    /// 将按钮的碰撞开关关闭 切换场景
    /// </summary>
    private void ColliderFlase()
    {
        App.MgrAudio.Play("cartoon-click-button", false, 1f, 1f);
        App.MgrAudio.Play("train-locomotive", false, 1f, 1f);
        // The load starts before the colliders go off; disabling all four keeps a later click from
        // overwriting TrainName or starting a second load.
        App.MgrLevel.Load("SelectMap", 2f, LoadType.LoadingCacheStreamFadeAsync);
        blueTrain.collider2D.enabled = false;
        redTrain.collider2D.enabled = false;
        orangeTrain.collider2D.enabled = false;
        greenTrain.collider2D.enabled = false;

    }
    /// <summary>
    /// 火车加锁 为false 解锁
    /// </summary>
    public void TrainLock(bool trainLock)
    {

        // Locking greys the three lockable trains and train[1] onward, plays train[0]'s position
        // tween and shows every lock icon. Unlocking whitens all trains including train[0] and
        // plays the position tween on each of them.
        Color colorGray = new Color(0.5f, 0.5f, 0.5f);
        Color colorWhite = new Color(1f, 1f, 1f);

        if (trainLock)
        {
            redTrain.GetComponent<SpriteRenderer>().color = colorGray;
            orangeTrain.GetComponent<SpriteRenderer>().color = colorGray;
            greenTrain.GetComponent<SpriteRenderer>().color = colorGray;
            train[0].GetComponent<TweenPosition>().PlayForward();
            // Loops start at 1, so train[0] and _particle[0], the one the blue click plays, keep
            // their colour while locked.
            for (int i = 1; i < train.Length; i++)
            {
                train[i].GetComponent<SpriteRenderer>().color = colorGray;
            }
            for (int i = 1; i < _particle.Length; i++)
            {
                // startColor applies to particles emitted from now on; particles already alive
                // keep the colour they were born with.
                _particle[i].startColor = colorGray;
            }
            for (int i = 0; i < m_Lock.Length; i++)
            {
                m_Lock[i].SetActive(true);
            }
        }
        else
        {
            redTrain.GetComponent<SpriteRenderer>().color = colorWhite;
            orangeTrain.GetComponent<SpriteRenderer>().color = colorWhite;
            greenTrain.GetComponent<SpriteRenderer>().color = colorWhite;
            for (int i = 0; i < train.Length; i++)
            {
                train[i].GetComponent<SpriteRenderer>().color = colorWhite;
                train[i].GetComponent<TweenPosition>().PlayForward();
            }
            for (int i = 1; i < _particle.Length; i++)
            {
                _particle[i].startColor = colorWhite;
            }
            for (int i = 0; i < m_Lock.Length; i++)
            {
                m_Lock[i].SetActive(false);
            }
        }

    }

}
