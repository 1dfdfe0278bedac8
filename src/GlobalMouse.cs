/*
 * Keeps one persistent pointer object and gives other code a mouse position whether or not the
 * cursor is locked. A virtual pointer in 0..1 coordinates is moved by the mouse axis deltas each
 * frame and copied to this object's transform. While the cursor is unlocked, mousePosition holds
 * the real cursor position in pixels. While it is locked, mousePosition holds the virtual 0..1
 * position instead, so callers get different units depending on the lock state. Update watches for
 * changes in the lock state and shows or hides the guiTexture to match.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Global/Mouse")]
public class GlobalMouse : MonoBehaviour {	

	private bool wasLocked = false;
 	private Vector3 fakePosition;
	public  Vector3 mousePosition;

	public static GlobalMouse instance;	
	public void Awake(){
		if(instance != null){
			Destroy(gameObject);
		} else {
		    instance = this;
		    transform.parent = null;
		    DontDestroyOnLoad(gameObject);
		}		
	}
	
	public void Start () {
 		fakePosition = new Vector3(0.5f,0.5f,0);
	}

	public void Update () {
		if(Input.GetKeyDown("escape")){
			Screen.lockCursor = false;
		}

		// Comparing against wasLocked makes each handler run once per change rather than every
		// frame, whether LockOn or Escape caused the change.
		if(!Screen.lockCursor && wasLocked) {
			wasLocked = false;
		    DidUnlockCursor();
		} else if(Screen.lockCursor && !wasLocked) {
			wasLocked = true;
			DidLockCursor();
		}

		// Dividing by 500 keeps the virtual pointer slow, so an axis value of 5 moves it 0.01 of
		// the screen.
		fakePosition.x += Input.GetAxis("Mouse X")/500;
		fakePosition.y += Input.GetAxis("Mouse Y")/500;
		fakePosition.x = Mathf.Clamp01(fakePosition.x);
		fakePosition.y = Mathf.Clamp01(fakePosition.y);

		transform.position = fakePosition;
		if(!Screen.lockCursor){
			mousePosition = Input.mousePosition;
		} else {
			mousePosition = fakePosition;
		}
	}

	public  void  LockOn (){
		if(Screen.lockCursor) return;
		// Converts pixels to 0..1 so the virtual pointer starts where the real cursor was; a
		// cursor at x 400 on an 800-wide screen gives 0.5.
		fakePosition = new Vector3(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 0);
		Screen.lockCursor = true;
	}

	public  void  DidLockCursor (){
		Debug.Log("Locking cursor");
		guiTexture.enabled = true;
	}

	public  void  DidUnlockCursor (){
		Debug.Log("Unlocking cursor");
		guiTexture.enabled = false;
	}
	
	public void OnMouseDown () {
	}
}
