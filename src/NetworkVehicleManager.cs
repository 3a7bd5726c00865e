/*
 * Shows the vehicle a remote player is using, which here only ever means the helicopter's mesh,
 * collider and sound. It also hides that vehicle while the player is farther away than
 * GameManager.playerSeeDistance. SetNetworkVehicleType records the type and applies it only while
 * the player is in range. FixedUpdate, run once a second, re-applies the stored type when the
 * player comes back into range, and switches everything off when the player leaves it.
 */
using UnityEngine;

public class NetworkVehicleManager : MonoBehaviour
{
	[System.NonSerialized] public string	playerID;


	[System.NonSerialized] 
	public int		currentVehicleType = 1; //0=None, 1=player, 2=helicopter
		
	bool	rendererEnabled = true;

	public GameObject playerMainObject;
	public GameObject helicopterObject;
	public GameObject helicopterCollider;
	public SkinnedMeshRenderer characterLOD0Renderer;
	public SkinnedMeshRenderer characterLOD1Renderer;
	float updateFrequency = 1f;
    float lastTime = -1;
	
	public void SetNetworkVehicleTypeToNone()
	{
		SetNetworkVehicleType(0);
	}
	
	public void SetNetworkVehicleType(int passedVehicleType)
	{
		// Setting the same type again does nothing, so the helicopter sound is not restarted.
		if(passedVehicleType != currentVehicleType){
			currentVehicleType = passedVehicleType;
			
			DisabledAllVehicles();
			
			// When out of range, only the type is stored; FixedUpdate shows it once the player
			// comes close.
			if(rendererEnabled){
				UpdateNetworkVehicleType();
			}
		}
	}
	
	public void UpdateNetworkVehicleType()
	{
		switch (currentVehicleType) 
		{
			// None and Player show no extra object; only type 2 switches the helicopter on.
			case 0://None
			break;			
			case 1://Player
			break;			
			case 2://Helicopter
				helicopterObject.GetComponent<MeshRenderer>().enabled = true;
				helicopterCollider.GetComponent<Collider>().enabled = true;
				helicopterObject.GetComponent<AudioSource>().Play();				
			break;			
		}
	}

	/// <summary>
	/// Turns off every vehicle part so that a type change or a hide starts from a blank state.
	/// </summary>
	void DisabledAllVehicles()
	{
		helicopterObject.GetComponent<MeshRenderer>().enabled = false;
		helicopterCollider.GetComponent<Collider>().enabled = false;
		helicopterObject.GetComponent<AudioSource>().Stop();		
	}
	
	void FixedUpdate(){
		
		if (Time.time > lastTime)
		{
			float dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, transform.position);
			if(dist < GameManager.playerSeeDistance)
			{				
				if (!rendererEnabled)
				{
					rendererEnabled = true;	
					// Parts are cleared before the stored type is applied, so showing the type
					// never stacks on leftover state.
					DisabledAllVehicles();
					UpdateNetworkVehicleType();					
				}
			}else{ 
				if (rendererEnabled)
				{
					rendererEnabled = false;	
					DisabledAllVehicles();					
				}
			}
			lastTime = Time.time + 1f;
		}		
	}
	
}
