/*
 * Keeps one instance alive across scenes that, on first wake, gives the ad manager its package and
 * interface, then on Start maps the stored controller index onto the vehicle settings' steering
 * flags; the rate and share handlers forward to the ad manager.
 */
using UnityEngine;

public class AdsStart : MonoBehaviour
{
    public static AdsStart Instance;

    private void Awake()
    {
        // Any later copy destroys itself, so the setup below runs only once and the first instance
        // persists.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            
            GameAdsManager.SetPackage("com.truck.driving.games.sim");
            
            GameInterface ga = new GameInterfaceImp();
            ga.SetInterface(ga);
            DontDestroyOnLoad(gameObject);
        }
    }

    // Start is called before the first frame update
    public void Start()
    {
        InitControllerType();
    }


    private void InitControllerType()
    {
        // Index 1 turns on the accelerometer, 2 the steering wheel and 0 neither; any other value
        // leaves both flags unchanged.
        switch (GameLastingData.ControllerTypeIdx)
        {
            case 0:
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                break;
            case 1:
                RCC_Settings.Instance.useAccelerometerForSteering = true;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                break;
            case 2:
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                break;
        }
    }

    public void OnClickRate()
    {
        GameAdsManager.RateGame();
    }

    public void OnClickShare()
    {
        GameAdsManager.ShareOther();
    }
}
