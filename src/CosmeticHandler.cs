/*
 * Shows and hides a single cosmetic dashboard panel through two methods.
 */
using UnityEngine;

public class CosmeticHandler : MonoBehaviour
{
    public GameObject CosmeticDashboard;
    
    public void OpenCosmeticDashboard() {
        CosmeticDashboard.SetActive(true);
    }
    
    public void CloseCosmeticDashboard() {
        CosmeticDashboard.SetActive(false);
    }

}
