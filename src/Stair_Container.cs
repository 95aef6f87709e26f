using UnityEngine;

/// <summary>
/// Anchor points of one stair. Stair chains the next stair to TF, TL or TR, and RespawnPoint is
/// used after a rewarded continue.
/// </summary>
public class Stair_Container : MonoBehaviour
{
    public Transform BF;
    public Transform TF;
    public Transform TB;
    public Transform BB;
    public Transform BR;
    public Transform TR;
    public Transform TL;
    public Transform BL;
    public TextMesh scoreLBL;
    public Transform RespawnPoint;




    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
