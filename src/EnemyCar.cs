using UnityEngine;

// AgentSetting.Starting switches it off.
public class EnemyCar : MonoBehaviour {
}
