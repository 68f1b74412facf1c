using UnityEngine;

/// <summary>
/// The loading indicator part of the account-login panel (AccountLoginView.loginLoading).
/// </summary>
public class LoginLoading : MonoBehaviour
{
}
