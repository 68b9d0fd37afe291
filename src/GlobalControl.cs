/*
 * Counts frames in Update and holds the lean-turn, hard-turn and look permission flags, reached
 * through the static instance.
 */
using UnityEngine;

public class GlobalControl : MonoBehaviour
{   
    public static GlobalControl instance;
    public int frameCount;


    public bool playersCanLeanTurn;
    public bool playersCanHardTurn;
    public bool playersCanLook;
  
   
    
    void Awake()
    {
        instance = this;
        Init();
    }

    void Init()
    {
        
    }


    void Update()
    {
        frameCount++; //counting the number of frames
    }



}
