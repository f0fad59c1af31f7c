/*
 * Runs a day/night cycle counted in whole seconds of game time. Each time the rounded Time.time
 * changes, the countdown for the current phase drops by one. At zero the phase flips and that
 * countdown is reset. Nightfall schedules the boss's repeating attacks, plays its Show animation,
 * toggles the inventory panel, swaps the environments and lets the player shoot. Daybreak reverses
 * these steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeSeason : MonoBehaviour
{
    public GameObject player;
    public GameObject enviromentNight;
    public GameObject enviromentDay;
    public int timeToDay;
    public int timeToNight;
    public int timeGobal;
    public bool isDay;
    public Text textTimeVisible;

    /// <summary>
    /// Working countdowns; the public fields keep the full phase lengths.
    /// </summary>
    int timeToDayCopie;
    int timeToNightCopie;
    /// <summary>
    /// Last whole second seen.
    /// </summary>
    int value =0;

    // Use this for initialization
    void Start()
    {
        timeToDayCopie = timeToDay;
        timeToNightCopie = timeToNight;
    }

    // Update is called once per frame
    void Update()
    {
        // Convert.ToInt32 rounds to the nearest integer, so each tick falls near a half second. A
        // frame that skips several seconds still counts only one tick. With timeToNight 3, night
        // begins on the third tick.
        if (value != System.Convert.ToInt32(Time.time))
        {
            value = System.Convert.ToInt32(Time.time);
            if (isDay)
            {
                timeToNightCopie -= 1;
                if (timeToNightCopie <= 0)
                {
                    isDay = false;
                    timeToNightCopie = timeToNight;
                    // The boss methods are called by name. This needs BossController.instance and
                    // InventarySystem.instance to be set before the first transition.
                    BossController.instance.InvokeRepeating("SendBullet",BossController.instance.initialTimeToAttack,BossController.instance.repeatTimeAttack);
                    BossController.instance.InvokeRepeating("EspecialPower", 
                    BossController.instance.timeToEspecialPower,BossController.instance.timeToEspecialPower);
                    BossController.instance.InvokeRepeating("InstItems",
                    BossController.instance.timeToInstItems, 
                    BossController.instance.timeToInstItems);
                    BossController.instance.gameObject.GetComponent<Animator>().PlayInFixedTime("Show");
                    InventarySystem.instance.LoadOrClosePanelInventary();
                    enviromentDay.SetActive(false);
                    enviromentNight.SetActive(true);
                    player.GetComponent<PlayerController>().canShoot = true;
                }
            }
            else
            {
                timeToDayCopie -= 1;
                if (timeToDayCopie <= 0)
                {
                    isDay = true;
                    timeToDayCopie = timeToDay;
                    // With no arguments, this cancels every pending invoke on that boss component,
                    // including the three repeats started at nightfall.
                    BossController.instance.CancelInvoke();
                    BossController.instance.gameObject.GetComponent<Animator>().PlayInFixedTime("Hide");
                    InventarySystem.instance.LoadOrClosePanelInventary();
                    enviromentDay.SetActive(true);
                    enviromentNight.SetActive(false);
                    player.GetComponent<PlayerController>().canShoot = false;
                }
            }
        }
    }
}
