/*
 * Shows boss health by setting the renderer's _Cutoff to the fraction lost; for example, health 60
 * gives 0.4.
 */
using UnityEngine;

public class meBossHealthController : MonoBehaviour {


    void Start () {
        
	}


    public void UpdateEnemyHealth(float value)
    {
        float healthValueDepleted = 1 - value / 100f;
        GetComponent<Renderer>().material.SetFloat("_Cutoff", healthValueDepleted);
    }

   
	
	
}
