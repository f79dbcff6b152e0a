using UnityEngine;

public class ZoneProgress : MonoBehaviour
{
    public void SetActive(int zone, bool active)
    {
        throw new System.NotImplementedException();
    }
}
