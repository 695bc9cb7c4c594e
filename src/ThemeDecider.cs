/*
 * Holds hex colour strings for palettes. Start groups color1, color2 and color3 into colorTheme,
 * while colorBG stays outside that grouping.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeDecider : MonoBehaviour 
{
    public string[] colorBG = new string[]{"#2A3132","#ddd","#cfd8dc"};
    public string[] color1 = new string[]{"#FF5555","#F6FF56","#55FF7B","#559DFF"};
    public string[] color2 = new string[]{"#4885ed","#db3236","#f4c20d","#3cba54"};
    public string[] color3 = new string[]{"#6a1b9a","#ef6c00","#f50057","#00897b"};
    public string[][] colorTheme;
    
    void Start()
    {
        // colorTheme references these arrays rather than copies, so it is null before Start and
        // reflects later element changes.
        colorTheme = new string[][]{color1,color2,color3};
    }

    void Update()
    {
        
    }
}
