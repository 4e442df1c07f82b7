using UnityEngine;

// Base of the components that buy through SDKManager; the store calls BuySucceeded once a bill is paid.
public class SDKComponent : MonoBehaviour
{
	public virtual void BuySucceeded()
	{
	}
}
