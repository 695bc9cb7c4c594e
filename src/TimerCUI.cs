/*
 * Forwards a timeUp call to touche.ShowInterstitial, passing false.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCUI : MonoBehaviour
{
    public touch touche;
    
    public void timeUp(){
        touche.ShowInterstitial(false);
    }
}
