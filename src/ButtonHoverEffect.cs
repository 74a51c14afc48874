/*
 * Grows a UI button to 1.2 times defaultSize while the pointer is over it and tweens it back on
 * exit, each over 0.3 seconds, but only while its Button is interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonHoverEffect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Vector2 defaultSize = new Vector2(1, 1);

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // If interactable turns off during a hover, exit leaves the enlarged scale.
        if (GetComponent<Button>().interactable)
        {
            transform.DOScale(new Vector3(defaultSize.x * 1.2f, defaultSize.y * 1.2f, 1), 0.3f);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (GetComponent<Button>().interactable)
        {
            transform.DOScale(new Vector3(defaultSize.x, defaultSize.y, 1), 0.3f);
        }
    }
}
