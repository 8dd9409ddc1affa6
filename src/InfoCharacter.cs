/// <summary>
/// Unity component that holds one integer ID on its GameObject.
/// </summary>
public class InfoCharacter : UnityEngine.MonoBehaviour
{
    #region FIELDS
    /// <summary>
    /// Public, so Unity serializes it and lets the Inspector edit it.
    /// </summary>
    public int ID;
    #endregion
}
