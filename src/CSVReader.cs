/*
 * Declares a MonoBehaviour whose public constructor and BuildTeamsData method both have empty
 * bodies.
 */
using UnityEngine;

public class CSVReader : MonoBehaviour {
		
	public CSVReader (){
		
	}

    public void BuildTeamsData() {
        
    }

}
