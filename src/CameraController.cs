using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the camera at a fixed offset from the player, or eases it toward an override target when
/// one is set.
/// </summary>
public class CameraController : MonoBehaviour {


    public static CameraController Instance {
        get;
        private set;
    }


    Vector3 offsetFromPlayer;
    public GameObject transformTarget;

    public Transform overrideFollowTarget;
    

    void Awake() {
        Instance = this;
    }

    

    // Start is called before the first frame update
    void Start() {
        // The offset is captured once, so the player must already exist and be placed when this
        // Start runs.
        offsetFromPlayer = transform.position - PlayerController.Instance.transform.position;
    }




    public void SetTarget(Transform t) {
        overrideFollowTarget = t;
    }


    // Update is called once per frame
    void LateUpdate() {
        if (overrideFollowTarget == null)  // if there's no target to follow, just follow player
            transform.position = PlayerController.Instance.transform.position + offsetFromPlayer;
        else {

            Vector3 targetPos = new Vector3(overrideFollowTarget.position.x, overrideFollowTarget.position.y, transform.position.z);
            // Moves a fraction of the remaining distance each frame (about 1/12 at 60 fps), so it
            // slows near the target and never jumps.
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime*5);
        }
    }
}
