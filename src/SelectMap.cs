/*
 * Sets up a map selection screen: on start it plays looping music and gives each of four map
 * sprites a click handler that presses the sprite, starts an async load of its scene and disables
 * all four colliders. MapLock greys out maps two to four, shows their lock overlays and records
 * the lock in isLock. The four Animation methods turn a map's collider and decoration animators
 * back on. For maps two to four they do nothing while isLock is set, so a locked map stays
 * unclickable.
 */
using UnityEngine;
using LitJson;

public class SelectMap : MonoBehaviour
{
    /// <summary>
    /// Each holder exposes one map sprite plus its own decoration objects; mapTwo uses food,
    /// mapThree candy and light objects, mapFour three monster objects.
    /// </summary>
    public MapOne mapOne;
    public MapTwo mapTwo;
    public MapThree mapThree;
    public MapFour mapFour;

    //MapLock
    private bool isLock;

    private void Start()
    {
        App.MgrAudio.Play("sohappy_loop4", true, 0.6f, 1f);

        //不同地图绑定事件
        UIEventListener.Get(mapOne.map).onClick += go => ChangeScene(go, "E_01");
        // Each lambda captures its own scene name, so clicking map N loads E_0N; go is the clicked
        // sprite, passed on so only that one gets the press tween.
        UIEventListener.Get(mapTwo.map).onClick += go => ChangeScene(go, "E_02");
        UIEventListener.Get(mapThree.map).onClick += go => ChangeScene(go, "E_03");
        UIEventListener.Get(mapFour.map).onClick += go => ChangeScene(go, "E_04");
    }
    /// <summary>
    /// Clicks on any map end here. Disabling every collider right after the load starts means a
    /// second click during the transition cannot start another load.
    /// </summary>
    private void ChangeScene(GameObject go,string sceneName)
    {

        App.MgrTool.TweenPress(go, 0.2f, 1.2f);
        App.MgrLevel.Load(sceneName, 1f, LoadType.LoadingCacheStreamFadeInAsync);
        mapOne.map.collider2D.enabled = false;
        mapTwo.map.collider2D.enabled = false;
        mapThree.map.collider2D.enabled = false;
        mapFour.map.collider2D.enabled = false;

        App.MgrAudio.Play("click_touch_cartoon", false, 1f, 1f);

    }
    #region animator
    /// <summary>
    /// Locking greys maps two to four, shows their lock overlays and sets isLock; unlocking
    /// reverses all three. Map one is left alone either way, and neither branch touches colliders,
    /// since isLock only gates the Animation methods that enable them.
    /// </summary>
    public void MapLock(bool mapLock)
    {

        // The three-argument Color constructor leaves alpha at 1, so only the tint changes and the
        // sprites stay opaque.
        Color colorGray = new Color(0.5f, 0.5f, 0.5f);
        Color colorWhite = new Color(1f, 1f, 1f);

        if (mapLock)
        {
            isLock = true;
            mapTwo.maplock.SetActive(true);
            mapTwo.map.GetComponent<SpriteRenderer>().color = colorGray;
            mapTwo.food.GetComponent<SpriteRenderer>().color = colorGray;

            mapThree.maplock.SetActive(true);
            mapThree.map.GetComponent<SpriteRenderer>().color = colorGray;
            mapThree.candy_1.GetComponent<SpriteRenderer>().color = colorGray;
            mapThree.candy_2.GetComponent<SpriteRenderer>().color = colorGray;
            mapThree.light_1.GetComponent<SpriteRenderer>().color = colorGray;
            mapThree.light_2.GetComponent<SpriteRenderer>().color = colorGray;

            mapFour.maplock.SetActive(true);
            mapFour.map.GetComponent<SpriteRenderer>().color = colorGray;
            mapFour.monster_1.GetComponent<SpriteRenderer>().color = colorGray;
            mapFour.monster_2.GetComponent<SpriteRenderer>().color = colorGray;
            mapFour.monster_3.GetComponent<SpriteRenderer>().color = colorGray;
        }
        else
        {

            isLock = false;
            mapTwo.maplock.SetActive(false);
            mapTwo.map.GetComponent<SpriteRenderer>().color = colorWhite;
            mapTwo.food.GetComponent<SpriteRenderer>().color = colorWhite;

            mapThree.maplock.SetActive(false);
            mapThree.map.GetComponent<SpriteRenderer>().color = colorWhite;
            mapThree.candy_1.GetComponent<SpriteRenderer>().color = colorWhite;
            mapThree.candy_2.GetComponent<SpriteRenderer>().color = colorWhite;
            mapThree.light_1.GetComponent<SpriteRenderer>().color = colorWhite;
            mapThree.light_2.GetComponent<SpriteRenderer>().color = colorWhite;

            mapFour.maplock.SetActive(false);
            mapFour.map.GetComponent<SpriteRenderer>().color = colorWhite;
            mapFour.monster_1.GetComponent<SpriteRenderer>().color = colorWhite;
            mapFour.monster_2.GetComponent<SpriteRenderer>().color = colorWhite;
            mapFour.monster_3.GetComponent<SpriteRenderer>().color = colorWhite;

        }
    }
    /// <summary>
    /// Map one has no lock check, so calling this always makes it clickable and starts both fruit
    /// animators.
    /// </summary>
    public void MapOneAnimation()
    {
        mapOne.map.collider2D.enabled = true;
        mapOne.fruit_1.GetComponent<Animator>().enabled = true;
        mapOne.fruit_2.GetComponent<Animator>().enabled = true;
    }
    /// <summary>
    /// While isLock is true this returns before touching anything; after MapLock(false) the same
    /// call enables the collider and the food animator.
    /// </summary>
    public void MapTwoAnimation()
    {
        if (isLock)
        {
            return;
        }
        mapTwo.map.collider2D.enabled = true;
        mapTwo.food.GetComponent<Animator>().enabled = true;
    }
    public void MapThreeAnimation()
    {
        if (isLock)
        {
            return;
        }
        mapThree.map.collider2D.enabled = true;
        mapThree.candy_1.GetComponent<Animator>().enabled = true;
        mapThree.candy_2.GetComponent<Animator>().enabled = true;
    }

    public void MapFourAnimation()
    {
        if (isLock)
        {
            return;
        }
        mapFour.map.collider2D.enabled = true;
        mapFour.monster_1.GetComponent<Animator>().enabled = true;
        mapFour.monster_2.GetComponent<Animator>().enabled = true;
        mapFour.monster_3.GetComponent<Animator>().enabled = true;
    }
    #endregion
}
