/*
 * Calls the empty OnPetFight every second after a 0.1-second delay.
 */
using UnityEngine;

public class PetFight : MonoBehaviour
{
    
    // Use this for initialization
    void Start()
    {
        InvokeRepeating("OnPetFight", 0.1f, 1.0f);
    }

    private void OnPetFight()
    {
    }
}
