/*
 * Draws a ground-level line from the input player to the current pass target while the line object
 * is active and that player holds the ball. The line is coloured by the accuracy of the last pass
 * data, and EnableLine and DisableLine only toggle the object.
 */
using UnityEngine;

public class mPassLineManager : MonoBehaviour {

    public static mPassLineManager instance;

    private LineRenderer _Line_Renderer;

    public GameObject _TargetObject;

    public Color _Good_Color;
    public Color _Warning_Color;
    public Color _Bad_Color;

    private void Awake()
    {
        instance = this;
        // The renderer is taken from _TargetObject, so that object must carry a LineRenderer.
        _Line_Renderer = _TargetObject.GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update () {

        if (_TargetObject.activeSelf && mBall.instance.owner == MatchController.instance.GetInputPlayer() && MatchController.instance._Current_Pass_Target != null)
        {
            // Both ends are flattened to a height of 0.1 and pulled in 0.75 along the line;
            // players 5 apart give a 3.5-unit line.
            Vector3 sourceV = new Vector3(MatchController.instance.GetInputPlayer().transform.position.x, 0.1f, MatchController.instance.GetInputPlayer().transform.position.z);
            Vector3 destV = new Vector3(MatchController.instance._Current_Pass_Target.transform.position.x, 0.1f, MatchController.instance._Current_Pass_Target.transform.position.z);
            Vector3 movingV = destV - sourceV;
            movingV = movingV.normalized;
            _Line_Renderer.SetPosition(0, sourceV + (movingV * 0.75f));
            _Line_Renderer.SetPosition(1, destV - (movingV * 0.75f));

            // Any colour value outside these three cases leaves the material's current colour.
            switch(MatchController.instance.GetInputPlayer().event_Manager._Last_Passing_Data._Pass_Color)
            {
                case mPassingData.PASS_ACCURACY_COLOR.Green:
                    _Line_Renderer.materials[0].color = _Good_Color;
                    break;
                case mPassingData.PASS_ACCURACY_COLOR.Yellow:
                    _Line_Renderer.materials[0].color = _Warning_Color;
                    break;
                case mPassingData.PASS_ACCURACY_COLOR.Red:
                    _Line_Renderer.materials[0].color = _Bad_Color;
                    break;
            }
        }
	}

    public void EnableLine()
    {
        _TargetObject.SetActive(true);
    }

    public void DisableLine()
    {
        _TargetObject.SetActive(false);
    }

    void SwapLines()
    {

    }
}
