using UnityEngine;

/// <summary>
/// Store buttons of the gameplay scene. Purchases are asked of the phone's billing side and
/// granted by nothing here.
/// </summary>
public class StoreManager : MonoBehaviour
{
    public static StoreManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void RewardForWatchVideo2()
    {
        SDKManager.GetInstance().RequestAd(AdType.ShowReward);
    }

    public void UnLockAllLevels()
    {
        SDKManager.GetInstance().ShowPay("All Levels", "Unlocks every level", 600, 1);
    }

    public void UnlockAllTruck()
    {
        SDKManager.GetInstance().ShowPay("All Trucks", "Unlocks every truck", 600, 2);
    }
}
