using UnityEngine;
using System.Collections;

public class SuperJackEffect : MonoBehaviour {

    public Material Invert;
    public GameObject Model;
    public GameObject Helmet;
    private Material Normal;
    private Material HelmetNormal;
    private float flashGap;
    private bool isFlashing;

    void Start()
    {
        // Kept so the flash loops can restore the model's and the helmet's own material after
        // each inverted frame.
        if (Model != null)
            Normal = Model.renderer.material;
        if (Helmet != null)
            HelmetNormal = Helmet.renderer.material;
    }

    public void SuperJack(float duration)
    {
        StartCoroutine(DoEffect(duration));
    }

    private IEnumerator DoEffect(float duration)
    {
        isFlashing = true;
        particleSystem.emissionRate = 10;
        particleSystem.Play();
        // Gap between flashes read by both flash loops; 0.05 here, raised to 0.1 near the end.
        flashGap = 0.05f;
        if (Model != null)
            StartCoroutine(FlashModel());
        if (Helmet != null)
            StartCoroutine(FlashHelmet());

        // Fast flashing lasts duration - 2 seconds, then two slower seconds; a duration under 2
        // gives no delay before the slow phase.
        yield return new WaitForSeconds(duration - 2);
        flashGap = 0.1f;
        particleSystem.emissionRate = 5;

        yield return new WaitForSeconds(2);
        particleSystem.Stop();
        isFlashing = false;
        if (Model != null)
            iTween.ColorTo(Model, iTween.Hash("r", 1f, "g", 1f, "b", 1f, "easetype", iTween.EaseType.easeInOutSine, "time", 0.1f));
        if (Helmet != null)
            iTween.ColorTo(Helmet, iTween.Hash("r", 1f, "g", 1f, "b", 1f, "easetype", iTween.EaseType.easeInOutSine, "time", 0.1f));
    }

    private IEnumerator FlashModel()
    {
        // Loops end only once isFlashing is cleared, so each cycle is 0.05s inverted plus flashGap
        // normal.
        while (isFlashing)
        {
            Model.renderer.material = Invert;
            yield return new WaitForSeconds(0.05f);
            Model.renderer.material = Normal;
            yield return new WaitForSeconds(flashGap);
        }
    }

    private IEnumerator FlashHelmet()
    {
        while (isFlashing)
        {
            Helmet.renderer.material = Invert;
            yield return new WaitForSeconds(0.05f);
            Helmet.renderer.material = HelmetNormal;
            yield return new WaitForSeconds(flashGap);
        }
    }
}
