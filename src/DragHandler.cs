/*
 * Lets a UI item be picked up by press-and-hold and dragged over the management UI. A press while
 * this object is the EventSystem's selected object starts the Holding coroutine. If holdTime
 * seconds pass without the scroll rect moving fast sideways, the item is reparented to the shared
 * UI object, stops blocking raycasts and follows the pointer. The static itemBeingDragged and
 * isCustomerDragged let drop targets see the item. Reset re-enables scrolling and returns the item
 * to its start parent and position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragHandler : MonoBehaviour, IPointerExitHandler
{
    float holdTime = .2f;
    /// <summary>
    /// This is the horizontal scroll velocity, at or above which a pending hold is cancelled, so
    /// scrolling the list does not pick items up.
    /// </summary>
    float maxScrollVelocityInDrag = 1; 
    public static GameObject itemBeingDragged;
    public static bool isCustomerDragged = false;
    public Transform StartParent { get { return startParent; } }
    Transform startParent;
    float timer;
    bool isHolding;
    bool canDrag;
    bool isPointerOverGameObject;

    // Localized and Field UI
    public Vector2 localPosition = new Vector2(0f, 0f); // This is postion relative to the canvas.

    CanvasGroup canvasGroup;

    public bool isFieldMember = false;


    public Vector3 StartPos { get { return startPos; } }
    Vector3 startPos;

    void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }
    void Start()
    {
        timer = holdTime;
    }

    void LateUpdate()
    {
        // Press, release and held checks all require this object to be the selected object, so
        // only the item that was clicked reacts.
        if (Input.GetMouseButtonDown(0) && EventSystem.current.currentSelectedGameObject == gameObject)
        {
            isPointerOverGameObject = true;
            isHolding = true;
            StartCoroutine(Holding());
        }
        
        if(Input.GetMouseButtonUp(0) && EventSystem.current.currentSelectedGameObject == gameObject)
        {
            Reset();
        }

        if (Input.GetMouseButton(0) && EventSystem.current.currentSelectedGameObject == gameObject)
        {
            if (canDrag)
            {
                // Relative dragging
                RectTransformUtility.ScreenPointToLocalPointInRectangle(mPlayerManagementUI.instance._UI_Obj.GetComponent<RectTransform>(),
                      Input.mousePosition, GetComponentInParent<Canvas>().worldCamera, out localPosition);
                // The pointer is converted into the shared UI object's local space. The item was
                // reparented there in Holding, so assigning the value directly puts it under the
                // pointer.
                transform.localPosition = localPosition;

            }

            else if (!isPointerOverGameObject)
                isHolding = false;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerOverGameObject = false;
    }

    IEnumerator Holding()
    {
        while (timer > 0)
        {
            if(Mathf.Abs(mPlayerManagementUI.instance.scrollRect.velocity.x) >= maxScrollVelocityInDrag)
            {
                isHolding = false;
            }
            if (!isHolding)
            {  
                // Restoring the full hold time lets the next press start a fresh countdown.
                timer = holdTime;
                yield break;
            }
            timer -= Time.deltaTime;
            yield return null;
        }
        isCustomerDragged = true;
        itemBeingDragged = gameObject;
        startPos = transform.localPosition;
        startParent = transform.parent;
        canDrag = true;
        canvasGroup.blocksRaycasts = false;
        transform.SetParent(mPlayerManagementUI.instance._UI_Obj.transform);
        mPlayerManagementUI.instance.scrollRect.enabled = false;
    }

    public void Reset()
    {
        isHolding = false;
        mPlayerManagementUI.instance.scrollRect.enabled = true;
        if (canDrag)
        {
            itemBeingDragged = null;
            isCustomerDragged = false;

            if (transform.parent == mPlayerManagementUI.instance._UI_Obj.transform)
            {
                canvasGroup.blocksRaycasts = true;
                transform.SetParent(startParent);
                transform.localPosition = startPos;
            }

            canDrag = false;
            timer = holdTime;
        }
    }

   
}
