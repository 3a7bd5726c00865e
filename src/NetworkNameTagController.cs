/*
 * Keeps a name tag turned away from the local player and shows or hides its renderer by distance.
 * It also colours the tag by relation: ally, enemy, clan or group. Setting nameTagType recolours
 * the tag and picks its visible range immediately. FixedUpdate then rechecks the distance at most
 * every quarter second.
 */
using UnityEngine;

public class NetworkNameTagController : MonoBehaviour 
{
	NameTagTypes _nameTagType;
	
	Transform target;
	float dist;
    int defaultDistanceToSee = 500;
    int distanceToSee = 500;

    float updateFrequency = 1f;
    float lastTime = -1;	
	
	public enum NameTagTypes
	{
		None,
		IsAllyTarget,
		IsGroupTarget,
		IsEnemyTarget,
		IsClanTarget
	}

	/// <summary>
	/// Setting the type has side effects, since it calls UpdateNameTag, which changes the material
	/// colour and distanceToSee.
	/// </summary>
	public NameTagTypes nameTagType{
		set{
			_nameTagType = value;
			UpdateNameTag();
		}
		get{
			return _nameTagType;
		}
	}
	
	void Start()
	{
		
	}

    void FixedUpdate()
    {
		
		
		
		// A None tag is never turned or rechecked, so its renderer keeps whatever state it had.
		if(nameTagType != NameTagTypes.None){
			if (Time.time > lastTime)
			{
                
				// Looking at the point mirrored through the tag, 2p minus the player's position,
				// makes the tag's forward axis point away from the viewer.
				transform.LookAt(2 * transform.position - VehicleManager.currentFPSPlayer.transform.position);
				dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, transform.position);
				
				// When the distance equals distanceToSee exactly, neither branch runs and the
				// renderer keeps its state.
				if(dist < distanceToSee){
					if(!GetComponent<Renderer>().enabled){
						if( nameTagType == NameTagTypes.IsEnemyTarget){
							GetComponent<Renderer>().enabled = true;
						}else{
							GetComponent<Renderer>().enabled = true;
						}
					}

				}else if(dist > distanceToSee && GetComponent<Renderer>().enabled){
					GetComponent<Renderer>().enabled = false;					
				}

				// This throttles the check to every 0.25 seconds; updateFrequency plays no part.
				lastTime = Time.time + .25f;                
			}			
		}
    }
	
	
	void UpdateNameTag()
	{
        if (nameTagType == NameTagTypes.IsAllyTarget){
            GetComponent<Renderer>().material.color = ColorsCustom.cyanBright;
            distanceToSee = defaultDistanceToSee;
        }else if(nameTagType == NameTagTypes.IsEnemyTarget){
            GetComponent<Renderer>().material.color = ColorsCustom.redBright;
            // Enemy tags start hidden and appear only within 3 units, whereas clan and group tags
            // show out to 1000.
            distanceToSee = 3;
            GetComponent<Renderer>().enabled = false;
        }else if (nameTagType == NameTagTypes.IsClanTarget){
            GetComponent<Renderer>().material.color = ColorsCustom.orangeBright;
            distanceToSee = 1000;            
        }else if(nameTagType == NameTagTypes.IsGroupTarget){
            GetComponent<Renderer>().material.color = ColorsCustom.greenBright;
            distanceToSee = 1000;
        }
		
	}
	
}
