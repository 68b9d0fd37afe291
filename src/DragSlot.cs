/*
 * Makes a UI element a drop target for items dragged by DragHandler. The pointer enter and exit
 * callbacks track whether the pointer is over this slot. Update acts on a left-button release
 * while an item is being dragged. With _Function_ID 0, the dragged bulb's player and this slot's
 * player trade places in GameController's team data, the dragged item is reset and the team is
 * saved. With 1, the data of a dragged item that is not a field member is passed to Sell. SwapData
 * updates the team fields and each player's _Position, then exchanges the data shown by the two
 * bulbs.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragSlot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// This is true while the pointer is over this slot, and is kept by the two pointer callbacks.
    /// </summary>
    bool isEntered;
    mUIPlayerManagementBulb _Data;

    /// <summary>
    /// 0 == Swap
    /// 1 == Sell
    /// </summary>
    public int _Function_ID;

    public void OnPointerEnter(PointerEventData eventData)
    {
        isEntered = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isEntered = false;
    }

    /// <summary>
    /// Mouse-up is polled in Update, once per rendered frame.
    /// </summary>
    void Update()
    {
        // This runs in Update, and DragHandler clears itemBeingDragged in its LateUpdate on the
        // same release, so the dragged item is still set here on the frame the button comes up.
        if(Input.GetMouseButtonUp(0) && isEntered && DragHandler.itemBeingDragged)
        {
          
            GameObject _go = DragHandler.itemBeingDragged;
            DragHandler dragHandler = _go.GetComponent<DragHandler>();
            #region Fucntionality
            if(_Function_ID == 0) // Swapping
            {
                SwapData(dragHandler);
                // Reset sends the dragged item back to its start parent and position. After
                // SwapData, that bulb now shows the slot's former player.
                dragHandler.Reset();
                mDataManager.instance.SaveTeamData();
            }
            else if(_Function_ID == 1) // Selling
            {
                if (!dragHandler.isFieldMember)
                {
                    mPlayerManagementUI.instance.Sell(DragHandler.itemBeingDragged.gameObject.GetComponent<mUIPlayerManagementBulb>().GetData());
                }
            }
            #endregion

        }
    }

    /// <summary>
    /// Exchanges the player on the dragged bulb (from) with the player on this slot (t_to).
    /// </summary>
    void SwapData(DragHandler _Drag)
    {

        mUIPlayerManagementBulb from = _Drag.gameObject.GetComponent<mUIPlayerManagementBulb>(); // Roster
        mUIPlayerManagementBulb t_to = this.gameObject.GetComponent<mUIPlayerManagementBulb>(); // FormationSlot
        // The slot's player is kept in t_Data so it can be handed to the dragged bulb after this
        // slot has been given the dragged player.
        mPlayerData t_Data = t_to.GetData();

        #region From Swap Positions
        // The dragged player's old position is read first, because the switch below overwrites it
        // and the field-to-field branch needs it.
        var _t_Position_from = from.GetData()._Position;
        // This puts the dragged player into the team field for the slot's position and gives it
        // that position. A slot position with no case, such as Sub, changes nothing here.
        switch (t_to.GetData()._Position)
        {
            case mFormationManager.Position_Names.Attacker_1:
                GameController.instance._Team_Data.Attacker_1 = from.GetData();
                from.GetData()._Position = mFormationManager.Position_Names.Attacker_1;
                break;

            case mFormationManager.Position_Names.Attacker_2:
                GameController.instance._Team_Data.Attacker_2 = from.GetData();
                from.GetData()._Position = mFormationManager.Position_Names.Attacker_2;
                break;

            case mFormationManager.Position_Names.Attacker_3:
                GameController.instance._Team_Data.Attacker_3 = from.GetData();
                from.GetData()._Position = mFormationManager.Position_Names.Attacker_3;
                break;

            case mFormationManager.Position_Names.Midfielder_1:
                GameController.instance._Team_Data.Middie_1 = from.GetData();
                from.GetData()._Position = mFormationManager.Position_Names.Midfielder_1;
                break;

            case mFormationManager.Position_Names.Midfielder_2:
                GameController.instance._Team_Data.Middie_2 = from.GetData();
                from.GetData()._Position = mFormationManager.Position_Names.Midfielder_2;
                break;

            case mFormationManager.Position_Names.Midfielder_3:
                GameController.instance._Team_Data.Middie_3 = from.GetData();
                from.GetData()._Position = mFormationManager.Position_Names.Midfielder_3;
                break;

            case mFormationManager.Position_Names.Defender_1:
                GameController.instance._Team_Data.Defender_1 = from.GetData();
                from.GetData()._Position = mFormationManager.Position_Names.Defender_1;
                break;

            case mFormationManager.Position_Names.Defender_2:
                GameController.instance._Team_Data.Defender_2 = from.GetData();
                from.GetData()._Position = mFormationManager.Position_Names.Defender_2;
                break;

            case mFormationManager.Position_Names.Defender_3:
                GameController.instance._Team_Data.Defender_3 = from.GetData();
                from.GetData()._Position = mFormationManager.Position_Names.Defender_3;
                break;

            case mFormationManager.Position_Names.Goalie:
                GameController.instance._Team_Data.Goalie = from.GetData();
                from.GetData()._Position = mFormationManager.Position_Names.Goalie;
                break;
        }
        #endregion

        // Two field members trade places. For example, dragging Attacker_1 onto the Goalie slot
        // sets Goalie to the dragged player and Attacker_1 to the former goalie.
        if (_Drag.isFieldMember)
        {
          

            #region To Swap Positions
            switch (_t_Position_from)
            {
                case mFormationManager.Position_Names.Attacker_1:
                    GameController.instance._Team_Data.Attacker_1 = t_to.GetData();
                    t_to.GetData()._Position = mFormationManager.Position_Names.Attacker_1;
                    break;

                case mFormationManager.Position_Names.Attacker_2:
                    GameController.instance._Team_Data.Attacker_2 = t_to.GetData();
                    t_to.GetData()._Position = mFormationManager.Position_Names.Attacker_2;
                    break;

                case mFormationManager.Position_Names.Attacker_3:
                    GameController.instance._Team_Data.Attacker_3 = t_to.GetData();
                    t_to.GetData()._Position = mFormationManager.Position_Names.Attacker_3;
                    break;

                case mFormationManager.Position_Names.Midfielder_1:
                    GameController.instance._Team_Data.Middie_1 = t_to.GetData();
                    t_to.GetData()._Position = mFormationManager.Position_Names.Midfielder_1;
                    break;

                case mFormationManager.Position_Names.Midfielder_2:
                    GameController.instance._Team_Data.Middie_2 = t_to.GetData();
                    t_to.GetData()._Position = mFormationManager.Position_Names.Midfielder_2;
                    break;

                case mFormationManager.Position_Names.Midfielder_3:
                    GameController.instance._Team_Data.Middie_3 = t_to.GetData();
                    t_to.GetData()._Position = mFormationManager.Position_Names.Midfielder_3;
                    break;

                case mFormationManager.Position_Names.Defender_1:
                    GameController.instance._Team_Data.Defender_1 = t_to.GetData();
                    t_to.GetData()._Position = mFormationManager.Position_Names.Defender_1;
                    break;

                case mFormationManager.Position_Names.Defender_2:
                    GameController.instance._Team_Data.Defender_2 = t_to.GetData();
                    t_to.GetData()._Position = mFormationManager.Position_Names.Defender_2;
                    break;

                case mFormationManager.Position_Names.Defender_3:
                    GameController.instance._Team_Data.Defender_3 = t_to.GetData();
                    t_to.GetData()._Position = mFormationManager.Position_Names.Defender_3;
                    break;

                case mFormationManager.Position_Names.Goalie:
                    GameController.instance._Team_Data.Goalie = t_to.GetData();
                    t_to.GetData()._Position = mFormationManager.Position_Names.Goalie;
                    break;
            }
            #endregion
        }
       
        else
        {
            // A roster substitute leaves the sub list and takes the slot's position, while the
            // slot's former player joins the sub list with position Sub.
            GameController.instance._Team_Data.RemoveSubFromRoster(from.GetData());
            from.GetData()._Position = t_to.GetData()._Position;

            GameController.instance._Team_Data.AddSubToRoster(t_to.GetData());
            t_to.GetData()._Position = mFormationManager.Position_Names.Sub;

          
        }

        // Finally each bulb is given the other's player. The dragged bulb receives t_Data, because
        // the slot's data has just been replaced.
        t_to.SetData(from.GetData(), true);
        from.SetData(t_Data, true);
    }
}
