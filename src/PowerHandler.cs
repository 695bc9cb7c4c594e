/*
 * When the pointer enters this object, it passes powaId to touche.powerTouched and then destroys
 * the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class powerHandler : MonoBehaviour, IPointerEnterHandler
{
    public int powaId;
    public touch touche;
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        touche.powerTouched(powaId);
        Destroy(this.gameObject);
    }
}
