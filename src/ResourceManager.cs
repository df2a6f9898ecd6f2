/*
 * Tracks money and power, refreshes their text labels and runs the global pulse cycle that
 * planets, tiles and satellites follow. After Doomsday it only counts down to loading the
 * game-over scene.
 */
using UnityEngine;

public class ResourceManager : MonoBehaviour 
{
	public int money;
    public TextMesh moneyText;
    public TextMesh powerText;
    public int availablePower;
    public int totalPower;

    public float pulseIntervals = 30f;
    public float pulseLength = 30f;
    private float pulseTime;
    private float currentPulseTime;
    private bool pulsed;
    /// <summary>
    /// Counted down by 60 per second, so 500 lasts about 8.3 seconds.
    /// </summary>
    private float gameOverTime = 500;

    private bool gameover = false;

    // Use this for initialization
    void Start()
    {
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (gameover)
        {
            gameOverTime -= Time.deltaTime * 60;

            if (gameOverTime <= 0)
            {
                Application.LoadLevel("gameover");
            }
            return;
        }

        if (moneyText != null)
        {
            moneyText.text = "Money: $" + money;
        }

        if (powerText != null)
        {
            powerText.text = "Power: " + availablePower + "/" + totalPower;
        }

        // Both timers advance by 30 per second, so the default 30 interval and 30 length each last
        // about one second.
        pulseTime += Time.deltaTime * 30;

        if (pulseTime >= pulseIntervals)
        {
            currentPulseTime += Time.deltaTime * 30;

            // On the first pulse frame, the power counters reset before planets receive the pulse,
            // and later frames only call Pulse. The frame that passes pulseLength also ends the
            // pulse on each planet, then the timers and flag reset.
            if (!pulsed)
            {
                ReceivePulse();
            }

            foreach (GameObject p in GameObject.FindGameObjectsWithTag("Planet"))
            {
                if (!pulsed)
                {
                    p.GetComponent<Planet>().ReceivePulse();
                }
                p.GetComponent<Planet>().Pulse();

                if (currentPulseTime > pulseLength)
                {
                    p.GetComponent<Planet>().EndPulse();
                }
            }

            pulsed = true;

            if (currentPulseTime > pulseLength)
            {
                EndPulse();
                currentPulseTime = 0;
                pulseTime = 0;
                pulsed = false;
            }
        }

        if (availablePower < 0)
        {
            // Removes power from powered towers one at a time until the power balance is no longer
            // negative.
            foreach (GameObject towerObj in GameObject.FindGameObjectsWithTag("Tower"))
            {
                TileTowerBase tower = towerObj.GetComponent<TileTowerBase>();
                // Towers reached after power is back at zero or above keep their power.
                if (tower.powered && availablePower < 0)
                {
                    tower.DePower();
                }
            }
        }
	}

    public void Doomsday()
    {
        gameover = true;
    }

    public void ReceivePulse()
    {
        availablePower = 0;
        totalPower = 0;
    }

    public void EndPulse()
    {
        if (availablePower < 0)
        {
        }
    }
}
