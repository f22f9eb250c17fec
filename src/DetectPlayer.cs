using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Guard-side detection. It needs an NPCMovement on the same object, fetched in Start.
/// </summary>
public class DetectPlayer : MonoBehaviour
{
    public GameObject loser;
    private bool lost;
    private NPCMovement moveScript;

    // Start is called before the first frame update
    void Start()
    {
        moveScript = GetComponent<NPCMovement>();
        // A restart reloads the scene with the lost game's time scale of 0.
        Time.timeScale = 1f;
    }

    private void Update()
    {
        if (lost && Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene("SampleScene");
        }
    }

    void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Putting the player in slot 0 makes the guard chase them. The old first waypoint is
            // not kept.
            moveScript.waypoint[0] = collision.gameObject.transform;
            moveScript.currentWaypointIndex = 0;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            loser.SetActive(true);
            lost = true;
            // A zero time scale freezes play. While lost, Enter reloads the scene.
            Time.timeScale = 0f;
        }
    }
}
