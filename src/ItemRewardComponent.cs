using UnityEngine;

/// <summary>
/// Reward display of the sign panel (SignComponent.mItemReward).
/// </summary>
public class ItemRewardComponent : MonoBehaviour {
}
