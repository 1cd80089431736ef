using UnityEngine;

/// <summary>
/// The main camera. It follows the player along x while the level runs, and its height follows
/// the landing point that mePlatform hands on through TargetPositionHandler.
/// </summary>
public class meCameraController : MonoBehaviour {
	public delegate Vector3 TargetPositionDelegate();
	public static event TargetPositionDelegate TargetPositionHandler;

	// True while the camera holds still: before the run starts, while paused and once it stops.
	public bool stopCameraTranslation = true;
	public float heightFollowSpeed = 2.0f;

	private Transform cameraTransform;
	private Transform playerTransform;
	private meLevelController levelController;
	private Camera cameraComponent;
	private Vector3 offset;
	private float targetHeight;
	private float viewPortTarget = -1.0f;
	private float viewPortProgress;

	void Start () {
		cameraTransform = transform;
		playerTransform = GameObject.Find("krishna").transform;
		levelController = FindObjectOfType(typeof(meLevelController)) as meLevelController;
		cameraComponent = GetComponent<Camera>();
		offset = cameraTransform.position - playerTransform.position;
		targetHeight = cameraTransform.position.y;
	}

	void LateUpdate () {
		// Each landing adds a handler, so the newest point is taken and the handlers dropped.
		if (TargetPositionHandler != null) {
			targetHeight = TargetPositionHandler().y + offset.y;
			TargetPositionHandler = null;
		}
		stopCameraTranslation = !levelController.startTheLevel
			|| (levelController.presentGameState != meGameControllerBase.GameState.StartLevel
			    && levelController.presentGameState != meGameControllerBase.GameState.BossFight);
		if (stopCameraTranslation) {
			return;
		}
		Vector3 position = cameraTransform.position;
		position.x = playerTransform.position.x + offset.x;
		position.y = Mathf.Lerp(position.y, targetHeight, heightFollowSpeed * Time.deltaTime);
		cameraTransform.position = position;
	}

	/// <summary>
	/// Moves the viewport's x from fromX to toX and its width from fromWidth to toWidth, getting
	/// there in 1/speed seconds. It is called every frame; a new target starts over.
	/// </summary>
	public void ChangeCameraViewPort(float fromX, float toX, float fromWidth, float toWidth, float speed) {
		if (toX != viewPortTarget) {
			viewPortTarget = toX;
			viewPortProgress = 0.0f;
		}
		viewPortProgress += speed * Time.deltaTime;
		Rect viewPort = cameraComponent.rect;
		cameraComponent.rect = new Rect(Mathf.Lerp(fromX, toX, viewPortProgress), viewPort.y,
			Mathf.Lerp(fromWidth, toWidth, viewPortProgress), viewPort.height);
	}
}
