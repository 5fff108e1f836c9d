using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FadeInOut : MonoBehaviour
{
    public static FadeInOut _instance;

    public Image im_Fade;

    void Awake()
    {
        _instance = this;
    }

    // The red damage flash: the image shows for _delay seconds.
    public IEnumerator Call_Fade(float _delay)
    {
        im_Fade.gameObject.SetActive(true);
        yield return new WaitForSeconds(_delay);
        im_Fade.gameObject.SetActive(false);
    }
}
