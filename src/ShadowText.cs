/*
 * Keeps this object's Text equal to Original's text, checking every frame and caching its own Text
 * on first use.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShadowText : MonoBehaviour
{
    public Text Original;
    Text text;
    private void Update()
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        if(text.text!=Original.text)
        {
            text.text = Original.text;
        }
    }
}
