/*
 * A training purchase button. When the game is bought it opens the training pop-up for its _ID;
 * otherwise it opens the shop. SetCost stores a cost and shows a separate display string.
 */
using UnityEngine;

using UnityEngine.UI;
/// <summary>
/// Description: Used to open the training popup to purchase training for the given info type.
/// </summary>
public class mTrainingButton : MonoBehaviour
{
    public Text _Cost_Text;
    public int _Cost;
    public int _ID;

    public void ClickButton()
    {
        if(mDataManager.instance.IsGameBought())
        {
            // Only IDs 1 to 6 open a pop-up, each passing its own number; any other _ID does
            // nothing.
            switch (_ID)
            {
                case 1:
                    mTrainingManager.instance.OpenTrainingPopUp(1);
                    break;
                case 2:
                    mTrainingManager.instance.OpenTrainingPopUp(2);
                    break;
                case 3:
                    mTrainingManager.instance.OpenTrainingPopUp(3);
                    break;
                case 4:
                    mTrainingManager.instance.OpenTrainingPopUp(4);
                    break;
                case 5:
                    mTrainingManager.instance.OpenTrainingPopUp(5);
                    break;

                case 6:
                    mTrainingManager.instance.OpenTrainingPopUp(6);
                    break;

            }
        }
        else
        {
            mUIShop.instance.Open();
        }
    }

    /// <summary>
    /// The shown text and the stored cost are set independently, so the caller must keep them
    /// consistent.
    /// </summary>
    public void SetCost(string Display, int n_Cost)
    {
        _Cost = n_Cost;
        _Cost_Text.text = Display;
    }
}
