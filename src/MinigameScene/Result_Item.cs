using UnityEngine;

public class Result_Item : MonoBehaviour 
{
    public GameObject Result_Board;

    /// <summary>
    /// Only shows the board. Nothing here hides it again.
    /// </summary>
    public void ActiveResultBoard()
    {
        Result_Board.SetActive(true);
    }
}
