/*
 * Moves the camera each frame toward a target derived from a registered player's position, easing
 * x, z and, optionally, yaw with SmoothDamp. setInitialCameraPosition picks a base position,
 * pitch, field of view and x follow factor from viewIndex and the isIpad preference. LateUpdate
 * follows only after registerPlayer has found the object tagged Player. Start must run before
 * registerPlayer, because Start fetches the PlayMaker FSM that registerPlayer signals.
 * makeRoomForAd and useAdSpace switch pitch and field of view between two presets for the current
 * view.
 */
using UnityEngine;

public class smoothCameraFollow : MonoBehaviour
{
	
	private Transform playerTransform;
	private float targetX;
	float targetZ;
	private Vector3 mainCameraPosition;
	private float smoothTimeCam = 0.4f;
	private float smoothTimeCam2 = 0.35f;
	/// <summary>
	/// SmoothDamp velocities; they must persist across frames for the easing to stay continuous.
	/// </summary>
	private Vector3 velocity;	
	private float velocity2;
	private Camera cameraControl;
	/// <summary>
	/// When the player's x goes past plus or minus this value, the camera starts to turn by
	/// rotateAmount degrees for each unit beyond it.
	/// </summary>
	private float xPositionThreshold = 2.8f;
	private float rotateAmount = 1.8f;
	private float targetYrotation;
	public int viewIndex = 0;
	private bool testingIpad = false;
	public bool followEnabled = true;
	public bool rotateEnabled;
	

	private float zPositionThreshold =7.5f;
	
	
	float xFollowFactor = 0.4f;
	private float zPosCalc;

	private bool zoomWalkIn;

	private Transform cameraTransform;
    private PlayMakerFSM assetControlFSM;
    private bool playerRegistered;
	
	public void Start()
{        cameraTransform = transform;
        assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM));
        cameraControl = GetComponent(typeof(Camera)) as Camera;
        
        setInitialCameraPosition();
	}
	

	public void LateUpdate()
{        
        if(playerRegistered && followEnabled)
{        
		
			targetX = playerTransform.position.x * xFollowFactor;


			// The clamp keeps the camera at least 27 units from z 0 on whichever side it is on.
			// For example, with a base z of -30 and a player z of 20, -30 + 7 = -23 is clamped to
			// -27.
			if(cameraTransform.position.z >= 0) targetZ = (Mathf.Clamp(mainCameraPosition.z + (playerTransform.position.z * .35f), 27f, 100f));
			else targetZ = (Mathf.Clamp(mainCameraPosition.z + (playerTransform.position.z * .35f), -100f, -27f));
			
			
			// The walk-in zoom overrides both targets: x is centred, and z is 4.2 units further
			// back than the base, so -30 becomes -34.2.
			if(zoomWalkIn == true)
{	
				targetX = 0;

				targetZ = (mainCameraPosition.z - 4.2f);
				
			}
			
			
			float posX = Mathf.SmoothDamp(cameraTransform.position.x, targetX, ref velocity.x, smoothTimeCam);
			Vector3 newPos = cameraTransform.position;
			newPos.x = posX;
			cameraTransform.position = newPos;
			
			zPosCalc = Mathf.SmoothDamp(cameraTransform.position.z, targetZ, ref velocity.z, smoothTimeCam);
			// A NaN result is skipped, so it is never written into the camera position.
			if(!float.IsNaN(zPosCalc))
{			
			float posZ = zPosCalc;
			Vector3 newPosZ = cameraTransform.position;
			newPosZ.z = posZ;
			cameraTransform.position = newPosZ;
			}
			
			if(viewIndex == 0 && rotateEnabled == true)
{	
				
				
				// Euler y comes back in the range 0 to 360. Shifting values above 180 into the
				// negative range lets SmoothDamp ease through 0 instead of going the long way
				// round.
				float currentRotation = transform.localEulerAngles.y;
				
				if(currentRotation > 180)
{		
					currentRotation = currentRotation - 360;
				}		
				
				
				if(playerTransform.position.x > xPositionThreshold)
{		 
					// A player at x 4 gives a target of -(1.8 * 1.2) = -2.16 degrees; at x -4 the
					// mirrored branch gives 2.16.
					targetYrotation = Mathf.SmoothDamp(currentRotation,-(rotateAmount*(playerTransform.position.x-xPositionThreshold)),ref velocity2,smoothTimeCam2);
				}
				else if(playerTransform.position.x < -xPositionThreshold)
{	
					targetYrotation = Mathf.SmoothDamp(currentRotation,-(rotateAmount*(playerTransform.position.x+xPositionThreshold)),ref velocity2,smoothTimeCam2);
				}			
				else
{					
					targetYrotation = Mathf.SmoothDamp(currentRotation,0,ref velocity2,smoothTimeCam2);
				}		
				
				float posRX = targetYrotation;
				Vector3 newPosRX = cameraTransform.localEulerAngles;
				newPosRX.y = posRX;
				cameraTransform.localEulerAngles = newPosRX;
			}
			
			
			
		}
	

	}
	
	/// <summary>
	/// Only y of the position is applied at once; x and z are reached as LateUpdate eases toward
	/// targets built from mainCameraPosition. A viewIndex with no matching branch keeps the
	/// previous base values.
	/// </summary>
	public void setInitialCameraPosition()
{		
		
	
		if(PlayerPrefs.GetInt("isIpad") == 1111)
{	
						
				if( viewIndex == 0)	
{					
					mainCameraPosition = new Vector3(0f,8.5f,-30);
					transform.localEulerAngles = new Vector3(15.6f,0f,0f);
					cameraControl.fieldOfView = 23;
				}
				else if (viewIndex == 1)
{	
					mainCameraPosition = new Vector3(0f,11.6f,-30);
					transform.localEulerAngles = new Vector3(21.3f,0f,0f);
					cameraControl.fieldOfView = 21.5f;
				}
				
				else if (viewIndex == 2)
{	
					mainCameraPosition = new Vector3(0f,11,-37);
					transform.localEulerAngles = new Vector3(22.4f,0,0);
					cameraControl.fieldOfView = 18;
				}  
				xFollowFactor = .45f;
		}
		
		else
{
			
				if( viewIndex == 0)	
{
					mainCameraPosition = new Vector3(0f,6.8f,-25.15f); 
					transform.localEulerAngles = new Vector3(14.8f,0f,0f);
					cameraControl.fieldOfView = 20;
				}
				else if (viewIndex == 1)
{
					mainCameraPosition = new Vector3(0f,11.8f,-33);
					transform.localEulerAngles = new Vector3(19f,0,0);
					cameraControl.fieldOfView = 17;
				}
				xFollowFactor = .65f;
			}
		
		
		float newZ = mainCameraPosition.y;
		Vector3 newPosX = transform.position;
		newPosX.y = newZ;
		transform.position = newPosX;
		
		
		
	}
	
	/// <summary>
	/// Snaps x to 0 and z to the unclamped follow target without easing. It needs registerPlayer to
	/// have run first.
	/// </summary>
	public void centerCamera()
{
		int newX = 0;
		Vector3 newPosX = transform.position;
		newPosX.x = newX;
		transform.position = newPosX;
		
		float newZ = mainCameraPosition.z + (playerTransform.position.z * .35f);
		Vector3 newPosZ = transform.position;
		newPosZ.z = newZ;
		transform.position = newPosZ;
		
	}
	public void setCameraAbove()
{		viewIndex = 1;
		setInitialCameraPosition();
	}
	
	public void setCameraBehind()
{		viewIndex = 0;
		setInitialCameraPosition();
	}
    
    public void registerPlayer()
{        playerTransform = GameObject.FindWithTag("Player").transform;
        playerRegistered = true;
        // Tells the asset control FSM that following can start.
        assetControlFSM.Fsm.Event("smoothCameraRegisteredPlayer");
    }
	
	/// <summary>
	/// Resets the base view before setting the flag, so the walk-in target uses the current
	/// mainCameraPosition.
	/// </summary>
	public void zoomWalkInEnabled()
{		setInitialCameraPosition();
		zoomWalkIn = true;
		followEnabled = true;
	}
	public void zoomWalkInDisabled()
{		zoomWalkIn = false;
	}
	
	/// <summary>
	/// Changes only pitch and field of view for views 0 and 1. useAdSpace sets them back to the
	/// values that setInitialCameraPosition uses.
	/// </summary>
	public void makeRoomForAd()
{
				if(PlayerPrefs.GetInt("isIpad") == 1111)
{

				if(viewIndex == 0)
{		transform.localEulerAngles = new Vector3(15.3f,0,0);
		
				}
				else if (viewIndex == 1)
{	cameraControl.fieldOfView = 24.5f;
					transform.localEulerAngles = new Vector3(20.5f,0,0);
				}
				
				}
				
				else {
		
					if( viewIndex == 0)
					{		cameraControl.fieldOfView = 23;
		
					}
					else if (viewIndex == 1)
{	cameraControl.fieldOfView = 20;
						transform.localEulerAngles = new Vector3(18.5f,0,0);
					}
				
				}
			
	}

	
	public void useAdSpace()
{
				if(PlayerPrefs.GetInt("isIpad") == 1111)
{
				if(viewIndex == 0)
{					transform.localEulerAngles = new Vector3(15.6f,0,0);
					
				}
				else if (viewIndex == 1)
{	cameraControl.fieldOfView = 21.5f;
					transform.localEulerAngles = new Vector3(21.3f,0,0);
				}
					}
				
				else {
		
					if( viewIndex == 0)
					{		cameraControl.fieldOfView = 20;
						
					}
					else if (viewIndex == 1)
{	cameraControl.fieldOfView = 17;
						transform.localEulerAngles = new Vector3(19f,0,0);
					}
				
				}
			
	}
}
