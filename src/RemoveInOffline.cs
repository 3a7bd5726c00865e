/*
 * Destroys its GameObject at start unless the session is an editor server created by the local,
 * non-guest player; with no GameManager instance the object is kept.
 */
using UnityEngine;

public class RemoveInOffline : MonoBehaviour
{
    void Start()
    {
        if (GameManager.instance != null)
        {
            // All three tests are false only when isEditorServer is true, IsGuest is false and the
            // server creator equals yourPlayerID.
            if (!GameManager.isEditorServer || BuilderUtils.IsGuest() || GameManager.isEditorServer && GameManager.instance.gameServerCreator != GameManager.yourPlayerID)
            {
                Debug.Log("RemoveInOffline = " + gameObject.name);
                Debug.Log("GameManager.isEditorServer = " + GameManager.isEditorServer.ToString());
                Debug.Log("GameManager.gameServerCreator = " + GameManager.instance.gameServerCreator);
                Debug.Log("GameManager.yourPlayerID = " + GameManager.yourPlayerID);
                Destroy(gameObject);
            }
        }
    }
}
