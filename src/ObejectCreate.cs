/*
 * When the player enters this trigger, OnStage is shown, OffStage is hidden, and this object is
 * destroyed so the swap happens only once.
 */
using UnityEngine;

public class ObejectCreate : MonoBehaviour
{
    [SerializeField] public GameObject OnStage;
    [SerializeField] public GameObject OffStage;
    // Use this for initialization
    void Start()
    {
        OnStage.SetActive(false);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            Debug.Log("aaa");
            OnStage.SetActive(true);
            OffStage.SetActive(false);
            Destroy(gameObject);
        }

    }
    

}
