using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform player;

    // Update is called once per frame
    void Update()
    {
        // Keeps the camera's own z so it stays at its viewing distance.
        transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
    }
}
