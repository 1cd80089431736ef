/*
 * Palm tree obstacle that starts falling when a boss body enters its trigger. Update tilts the
 * tree back by currentAngle and grows it by speed per second until it reaches maxAngle. It then
 * plays the impact particles at the trigger point, and playOnce keeps them from replaying.
 */
using UnityEngine;

public class meDhenukaObstacle : meObstacleController {

public Transform palmTreeTransform;
public ParticleSystem treeImpactVFXObj;
ParticleSystem treeImpactVFX;
public Transform triggerPositionVFX;
public bool activeFallSequence;
bool playOnce;
public float speed;
public float maxAngle;
public float currentAngle;

protected override void Start ()
	{
		base.Start();
		treeImpactVFX = Instantiate(treeImpactVFXObj);
		treeImpactVFX.gameObject.transform.position = triggerPositionVFX.position+new Vector3(0.0f, 5.0f, 0.0f);
		treeImpactVFX.gameObject.SetActive(false);
	}
	
protected override void OnTriggerEnter(Collider obj)
	{
		base.OnTriggerEnter(obj);
		
		meBossBodyCollisionHandler bossBody = obj.gameObject.GetComponent<meBossBodyCollisionHandler>();
		
		if(bossBody != null)
			{
				activeFallSequence = true;
			}	
	}

void Update()
	{
		if(activeFallSequence)
			{
				if(currentAngle < maxAngle)
					{
						// The rotation is applied before the increment, so the last angle shown is
						// just below maxAngle.
						palmTreeTransform.localEulerAngles = new Vector3(-currentAngle, 0.0f, 0.0f);
						currentAngle+=speed*Time.deltaTime;
					}
				else if(treeImpactVFX != null && !playOnce)
					{
						treeImpactVFX.gameObject.transform.position = triggerPositionVFX.position;
						treeImpactVFX.gameObject.SetActive(true);
						treeImpactVFX.Play();
						playOnce = true;
					}	
			}
	}
}
