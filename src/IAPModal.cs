/*
 * Exposes six parameterless methods, each forwarding to the matching purchase method on the shared
 * IAPMangs.Instance, so callers need no reference to it.
 */
using UnityEngine;

public class IAPModal : MonoBehaviour {

    public void buy1pay()
    {
        IAPMangs.Instance.Buy1pay();
    }
    public void buy2pay()
    {
        IAPMangs.Instance.Buy2pay();
    }
    public void buy4pay()
    {
        IAPMangs.Instance.Buy4pay();
    }
    public void buy8pay()
    {
        IAPMangs.Instance.Buy8pay();
    }
    public void buy16pay()
    {
        IAPMangs.Instance.Buy16pay();
    }
    public void buy32pay()
    {
        IAPMangs.Instance.Buy32pay();
    }
}
