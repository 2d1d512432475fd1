using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.MultiplayerWorld;
using UnityEngine;

/// <summary>
/// An item lying in the world that the player can pick up: ItemType names it, Amount is the
/// stack. GlobalId is its id in the shared world pool, -1 while not pooled.
/// </summary>
public class WorldItem : MonoBehaviour
{
    public string ItemType;
    public int Amount = 1;
    public string LocalizationName;
    public int CurrentDurability = -1;
    public int GlobalId = -1;

    protected GameManager _gameManager;

    public float SqrDistToPlayer { get; private set; }

    public void Init(GameManager gameManager)
    {
        _gameManager = gameManager;
    }

    private void Start()
    {
        // One placed in the scene joins the shared world pool here, as a resource node does.
        if (_gameManager == null)
        {
            Init(GameObject.FindWithTag("GameManager").GetComponent<GameManager>());
            WorldObjectsPool.AddWorldItem(this);
        }
    }

    private void Update()
    {
        if (_gameManager.Player != null)
        {
            SqrDistToPlayer = (_gameManager.Player.transform.position - transform.position).sqrMagnitude;
            _gameManager.Player.UpdateNearWorldItem(SqrDistToPlayer, this);
        }
        UpdateData();
    }

    protected virtual void UpdateData()
    {
    }

    public ItemHolder Get()
    {
        return FactoryManager.ItemHolderFactory.GetItem(ItemType, Amount, CurrentDurability);
    }

    public void DestroyItem()
    {
        Destroy(gameObject);
    }
}
