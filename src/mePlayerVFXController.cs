//#######################################################
//PlayerVisualFXController.cs
//Summary - Test Class to test trigger Effects
//Created - 25/04/2014
//#######################################################

using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Keeps one instantiated copy of each pooled particle system, hidden until needed, and plays or
/// stops it by index. Order matters because each TypeOfParticle value is an index into particlePool
/// and triggerPoint. Both Inspector arrays must therefore run from Dust at 0 through SlopeSlide at
/// 5.
/// </summary>
public class mePlayerVFXController : MonoBehaviour {
	//-----------------------------------------------------
	//Reference of Object pool
	//In the Editor we have to manually insert the parrticles and fast forward the time by 0.2s so it starts instantiating particles 
	//only once and then display the same frequently rather than moving into PlayVFX function every frame
	//-----------------------------------------------------
	public ParticleSystem[]	particlePool;
	ParticleSystem[]	particleGroup;

	//-----------------------------------------------------
	//Transform of the player
	//-----------------------------------------------------
	public Transform	playerTransform;

	//--------------------------------------------------------
	//Trigger Points for inidividual animations
	//--------------------------------------------------------
	public GameObject[] triggerPoint;

	//-------------------------------------------------------
	//Present Particle user requested in the editor
	//-------------------------------------------------------
	public TypeOfParticle	presentParticle = TypeOfParticle.None;
	
	/// <summary>
	/// None gets the value 6 and has no case in PlayerVFXTrigger.
	/// </summary>
	public enum TypeOfParticle {
		Dust = 0,
		Jump = 1,
		EnergyLoss = 2,
		Run = 3,
		MakhanCollect = 4,
        SlopeSlide =5,
		None
	}
	//-------------------------------------------------------
	//Makes groups of particles available on awake
	//-------------------------------------------------------
	void Awake () {
		// triggerPoint needs at least as many entries as particlePool; each copy starts inactive
		// at its matching trigger point.
		particleGroup 				= new ParticleSystem[particlePool.Length];
		for(int count =0; count < particlePool.Length; count++) {
			particleGroup[count]	=	Instantiate(particlePool[count]);
			particleGroup[count].transform.position = triggerPoint[count].transform.position;
			particleGroup[count].transform.gameObject.SetActive(false);
		}
		// playerTransform is overwritten with this object's own transform, replacing any Inspector
		// value.
		playerTransform = transform;
	}

	void Start () {

	}

	public void PlayDustVFX(int index) { // particleIndex --> 0
		// Parenting to the trigger point makes the effect follow the player while it plays.
		particleGroup[index].transform.parent = triggerPoint[index].transform;
		particleGroup[index].transform.position = triggerPoint[index].transform.position;
		particleGroup[index].transform.gameObject.SetActive(true);
		PlayVFX(index);
	}

	public void StopVFX(int index) {
		// Deactivating as well as stopping hides the effect at once, including particles already
		// emitted.
		particleGroup[index].transform.gameObject.SetActive(false);
		particleGroup[index].Stop();
	}

	void PlayVFX(int  index) {
		particleGroup[index].Play();
	}

	IEnumerator StartMakhanCollectVFX(int index) {
		// Ends the collect effect half a second after PlayerVFXTrigger starts it.
		yield return new WaitForSeconds(0.5f);

		StopVFX(index);
	}

	public void PlayerVFXTrigger(mePlayerVFXController.TypeOfParticle particle) {
		// Dust only records presentParticle here; its effect is started through PlayDustVFX
		// instead.
		presentParticle = particle;
		switch (particle)
		{
			case TypeOfParticle.Dust:
			{
                break;
			}
		    case TypeOfParticle.Jump:
			{
                particleGroup[(int)particle].transform.gameObject.SetActive(true);
                // Once unparented, the jump effect stays where it was placed in the world while
                // the player moves on; it is placed 10 units ahead on x of its trigger point.
                particleGroup[(int)particle].transform.parent = null;
                particleGroup[(int)particle].transform.position =  triggerPoint[(int)particle].transform.position + new Vector3(10f,0f,0f);
                PlayVFX((int)particle);
			    break;	
			}
            case TypeOfParticle.EnergyLoss:
			{
                particleGroup[(int)particle].transform.gameObject.SetActive(true);
                particleGroup[(int)particle].transform.parent = triggerPoint[(int)particle].transform;
                // Parented to the trigger point, but placed 4 units above the player.
                particleGroup[(int)particle].transform.position = playerTransform.position + new Vector3(0f,4f,0f);
                PlayVFX((int)particle);
			    break;
			} 
            case TypeOfParticle.Run:
			{
				particleGroup[(int)particle].transform.gameObject.SetActive(true);
                particleGroup[(int)particle].transform.parent = triggerPoint[(int)particle].transform;
                // The run effect is placed 1.5 units behind the player.
                particleGroup[(int)particle].transform.position = playerTransform.position + new Vector3(-1.5f,0f,0f);
                PlayVFX((int)particle);
			    break;
			}
            case TypeOfParticle.MakhanCollect:
			{
                particleGroup[(int)particle].transform.gameObject.SetActive(true);
                particleGroup[(int)particle].transform.parent = triggerPoint[(int)particle].transform;
                particleGroup[(int)particle].transform.position = playerTransform.position + new Vector3(0f,6f,0f);
                PlayVFX((int)particle);
				// Placed 6 units above the player, and stopped by the coroutine 0.5 s later.
				StartCoroutine(StartMakhanCollectVFX((int)particle));
			    break;
			}
            case TypeOfParticle.SlopeSlide:
			{
                particleGroup[(int)particle].transform.parent = triggerPoint[(int)particle].transform;
                particleGroup[(int)particle].transform.position = triggerPoint[(int)particle].transform.position;
                // mePlayerMovementController calls this every physics step on a downhill slope,
                // and its StopSlopeSlide ends the effect through StopVFX.
                particleGroup[(int)particle].transform.gameObject.SetActive(true);
                PlayVFX((int)particle);
			    break;
			}
        }
    }
}
