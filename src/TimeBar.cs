/*
 * Keeps a static reference to the first TimeBar to start, and scales a pivot along x to show a
 * fraction.
 */
using UnityEngine;

public class TimeBar : MonoBehaviour
{
    public static TimeBar instance;
    public Transform pivotTimeBar;
    public float valueTest;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Removes only this component; the game object stays.
            Destroy(this);
        }
    }

    public void SetValueTimeBar(float value)
    {
        // Values outside 0 to 1 are ignored. For example, 0.5 sets x scale to 0.5, while 1.2
        // leaves the bar unchanged.
        if (value >= 0 && value <= 1)
        {
            pivotTimeBar.localScale = new Vector3(value, pivotTimeBar.localScale.y, 
            pivotTimeBar.localScale.z);
        } 
    }

    // Update is called once per frame
    void Update()
    {

    }
}
