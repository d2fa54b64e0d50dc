/*
 * Pulses a text's alpha without end. A coroutine started in Start eases the colour toward
 * transparent black, then back to opaque black, and switches direction at the thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PressTheButton : MonoBehaviour
{
    public Text Text;
    bool _switch = false;
    Color[] _color = new Color[2];
    private void Start()
    {
        _color[0] = new Color(0, 0, 0, 1);
        _color[1] = new Color(0, 0, 0, 0);
        StartCoroutine("_update");
    }
    IEnumerator _update()
    {
        Color color =new Color();
        while(true)
        {
            if (_switch.Equals(false))
            {
                color = Color.Lerp(Text.color, _color[1], Time.deltaTime * 4);
                // Lerp never quite reaches its target, so alpha is snapped to 0 below 0.05 and to
                // 1 above 0.95 when the direction flips. At 60 fps each frame closes about 6.7
                // percent of the gap.
                if(color.a<0.05f)
                {
                    _switch = true;
                    color.a = 0;
                }
            }
            else
            {
                 color = Color.Lerp(Text.color, _color[0], Time.deltaTime * 4);
                if (color.a > 0.95f)
                {
                    _switch = false;
                    color.a = 1;
                }
            }
            Text.color = color;
            yield return null;
        }
        
    }
}
