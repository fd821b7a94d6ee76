/*
 * Shows mud on the train. Entering a Soil area tints the wheel, body and particle sprites with
 * that area's Water colour and starts the wheel mud animation; entering Water while dirty fades
 * everything out. isClean links the two, so Water does nothing on a clean train. Body mud appears
 * only through BodyFilthShow, which a caller must start.
 */
using UnityEngine;
using System.Collections;

public class StickFilth : MonoBehaviour {

    public GameObject wheelFilth;
    public GameObject bodyFilth;
    public GameObject filthParticle;

    private Animator wheelAnim;
    private Animator bodyAnim;
    private SpriteRenderer wheelSpriteRenderer;
    private SpriteRenderer bodySpriteRenderer;
    private SpriteRenderer particleSpriteRenderer;

    private bool isClean;
	// Use this for initialization
	void Start () {
        wheelAnim = wheelFilth.GetComponent<Animator>();
        wheelSpriteRenderer = wheelFilth.GetComponent<SpriteRenderer>();
        bodyAnim = bodyFilth.GetComponent<Animator>();
        bodySpriteRenderer = bodyFilth.GetComponent<SpriteRenderer>();
        particleSpriteRenderer = filthParticle.GetComponent<SpriteRenderer>();
        wheelFilth.SetActive(false);
        bodyFilth.SetActive(false);
        filthParticle.SetActive(false);

        isClean = true;
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Soil")
        {
            wheelFilth.SetActive(true);
            filthParticle.SetActive(true);
            wheelSpriteRenderer.color = col.GetComponent<Water>()._Color;
            particleSpriteRenderer.color = col.GetComponent<Water>()._Color;
            bodySpriteRenderer.color = col.GetComponent<Water>()._Color;
            wheelAnim.SetBool("isShow", true);
            // A fresh Soil hit cancels a pending fade; otherwise the fade would later hide the new
            // mud and mark the train clean.
            StopCoroutine("AllFilthDisapear");
            isClean = false;
        }

        if (col.tag == "Water" && !isClean)
        {
            StartCoroutine("AllFilthDisapear");
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Soil")
        {
            filthParticle.SetActive(false);
        }
    }

   public IEnumerator BodyFilthShow()
    {
        yield return new WaitForSeconds(0.2f);
        bodyFilth.SetActive(true);
        bodyAnim.SetBool("isShow", true);
    }

    IEnumerator AllFilthDisapear()
    {
        wheelAnim.SetBool("isShow", false);
        bodyAnim.SetBool("isShow", false);
        // The objects are deactivated only after the wait, so the isShow false animations can play
        // first.
        yield return new WaitForSeconds(2.1f);
        wheelFilth.SetActive(false);
        bodyFilth.SetActive(false);
        isClean = true;
    }
}
