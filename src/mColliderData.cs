using UnityEngine;

public class mColliderData : MonoBehaviour {

    public static mColliderData instance;

    //This class just maintains reference to 5 different void colliders that are within the game
    public BoxCollider X_Pos;
    public BoxCollider X_Neg;
    public BoxCollider Z_Pos;
    public BoxCollider Z_Neg;
    public BoxCollider Half_Court;

    /// <summary>
    /// Whichever instance wakes last is the one stored; before any Awake it is null.
    /// </summary>
    private void Awake() {
        instance = this;
    }
}
