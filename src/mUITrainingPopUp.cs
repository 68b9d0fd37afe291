/*
 * Shows training progress for the player in the selected side panel. Open shows the panel, and
 * LoadData fills the "done/ max" count, the cost from mConstants.GetTrainingCost and a fill bar
 * with the same ratio.
 */
using UnityEngine;
using UnityEngine.UI;
public class mUITrainingPopUp : MonoBehaviour
{
    public static mUITrainingPopUp instance;
    public GameObject _Obj;
    public Text _Cost, _Training_Points;
    public Image _Fill_Bar;
    private void Awake()
    {
        instance = this;
    }
    public void Open()
    {
        _Obj.SetActive(true);
        LoadData();
    }
    public void LoadData()
    {
        _Training_Points.text = mPlayerManagementUI.instance._Side_Panel_Selected.GetData()._Num_Trainings + "/ " + mPlayerManagementUI.instance._Side_Panel_Selected.GetData()._Max_Training;
        _Cost.text = "COST " + mConstants.GetTrainingCost(mPlayerManagementUI.instance._Side_Panel_Selected.GetData());
        // The float casts avoid integer division; for example 3 of 10 gives 0.3 instead of 0.
        _Fill_Bar.fillAmount = (float)mPlayerManagementUI.instance._Side_Panel_Selected.GetData()._Num_Trainings / (float)mPlayerManagementUI.instance._Side_Panel_Selected.GetData()._Max_Training;
    }
    public void Close()
    {
        _Obj.SetActive(false);
    }
}
