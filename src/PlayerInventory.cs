/*
 * Tracks three pickups, each collected by pressing space while touching an object tagged Fire,
 * Electricity or Drill. A pickup sets its flag and strikes through its line in items. Once all
 * three flags are set, Update shows winner and freezes time.
 */
using UnityEngine;
using TMPro;

public class PlayerInventory : MonoBehaviour
{
    private bool fire, electricity, drill;
    public TextMeshProUGUI[] items;
    public GameObject winner;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (fire && electricity && drill)
        {
            win();
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (Input.GetKeyDown("space"))
        {
            if (collision.gameObject.tag == "Fire")
            {
                fire = true;
                // Adds TextMeshPro strike-through tags; pressing space again on the same object
                // wraps the text a second time.
                items[0].text = "<s>" + items[0].text + "</s>";
            }
            if (collision.gameObject.tag == "Electricity")
            {
                electricity = true;
                items[1].text = "<s>" + items[1].text + "</s>";
            }
            if (collision.gameObject.tag == "Drill")
            {
                drill = true;
                items[2].text = "<s>" + items[2].text + "</s>";
            }
        }        
    }

    void win()
    {
        winner.SetActive(true);
        Time.timeScale = 0f;
    }
}
