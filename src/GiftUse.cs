/*
 * Applies a timed pickup effect to the player and reverses it when its time runs out. init copies
 * the item's duration, applies the effect for the item's type, and registers this component in
 * GameManager's giftUses map under the item's prefab name. Update counts that duration down and
 * stops counting while time is stopped. On expiry or on the player's death, DestoryItem
 * unregisters the use, reverses the effect and destroys the object. Shield and super-bullet
 * effects are only reversed when no other use of the same prefab is still registered.
 */
using UnityEngine;
using Boomlagoon.JSON;
using System.Collections.Generic;

public class GiftUse : MonoBehaviour {

    /// <summary>
    /// Kept so the destroy path knows which type to reverse and which giftUses key to clear.
    /// </summary>
    private GameManager.Item item;
    /// <summary>
    /// Remaining seconds; Update decrements it and the object expires at zero or below.
    /// </summary>
    public float time;

    public float maxTime;
    /// <summary>
    /// Weapon-level bonus this use actually granted, after clamping; removeLevelItem subtracts this
    /// same amount.
    /// </summary>
    private float wlevelUp;
    private float clevelUp;
    private PlayerControl player;

	// Use this for initialization
	void Start () {
	
	}

    void OnGUI()
    {

    }

    /// <summary>
    /// Must be called once after the component is added; before it runs, item and player are null
    /// and Update would fail.
    /// </summary>
    public void init(GameManager.Item item)
    {
        player = GameManager.getInstance().playerControl;
        this.item = item;
        this.time = item.time;
        // maxTime keeps the full duration while time counts down.
        this.maxTime = item.time;
        switch (item.type)
        {

            case GameManager.Item.TYPE_LEVEL:
                levelUpItem();
                break;
            case GameManager.Item.TYPE_MAGIC:
                magicItem();
                break;
            case GameManager.Item.TYPE_DEF:
                defItem();
                break;
            case GameManager.Item.TYPE_SUPERBULLET:
                superBulletItem();
                break;
        }
        // Registration comes after the effect is applied, so the map entry reflects the
        // longer-lasting use of this prefab.
        addGiftUse(item);
    }
	
    void removeGiftUse(GameManager.Item item)
    {
        Dictionary<string, GiftUse> uses = GameManager.getInstance().giftUses;
       
        // Removes the key only if this component is still a registered value, so a use that was
        // replaced by a longer one leaves the newer entry in place.
        if (uses.ContainsValue(this.gameObject.GetComponent<GiftUse>()))
        {
            uses.Remove(item.prefab);
        }
    }
    void addGiftUse(GameManager.Item item)
    {
        Dictionary<string, GiftUse> uses = GameManager.getInstance().giftUses;
        // For a prefab already in use, the newcomer replaces the entry only if its full duration
        // beats the old one's remaining time; e.g. 3 s left versus a new 10 s item means the new
        // one is stored.
        if (uses.ContainsKey(item.prefab))
        {
            GiftUse g = uses[item.prefab];
            if (g.time < item.time)
            {
                uses[item.prefab] = this.gameObject.GetComponent<GiftUse>();
            }
        }
        else
        {
            uses.Add(item.prefab, this.gameObject.GetComponent<GiftUse>());
        }
    }
    void superBulletItem()
    {
        GameManager.getInstance().playerControl.setSuperBullets(true);
    }
    void defItem()
    {
        this.player.isDef = true;
    }

    void magicItem()
    {
        // A counter rather than a flag, so stacked magic pickups each add one and each take one
        // away on expiry.
        this.player.isMagic++;
    }

    /// <summary>
    /// Adds item.value to both levels, clamped to the number of strength entries for the selected
    /// player. For example, value 3, current level 4 and 5 entries gives a bonus of 1.
    /// </summary>
    void levelUpItem() {
        this.clevelUp = this.item.value;
        this.wlevelUp = this.item.value;
        string selectId = GameManager.getInstance().selectPlayerId;
       

        int maxclevel = GameManager.getInstance().cStrengRes[selectId].Count;
        int maxwlevel = GameManager.getInstance().wStrengRes[selectId].Count;

        int clevel = player.getCStgLevel();
        int wlevel = player.getWStgLevel();

        if (clevel + clevelUp > maxclevel)
        {
            this.clevelUp = maxclevel - clevel;
        }
        if (wlevel + wlevelUp > maxwlevel)
        {
            this.wlevelUp = maxwlevel - wlevel;
        }
            //攻击 
            this.player.clevel += (int)this.clevelUp;
        //主武器
            this.player.wlevel += (int)this.wlevelUp;
    }

    void DestoryItem(){
        
        // Must run before the remove methods, because they check giftUses to decide whether
        // another use still holds the effect.
        removeGiftUse(this.item);
        switch(item.type){
            
            case GameManager.Item.TYPE_LEVEL:
                removeLevelItem();
                break;
            case GameManager.Item.TYPE_MAGIC:
                removeMagicItem();
                break;
            case GameManager.Item.TYPE_DEF:
                removeDefItem();
                break;
            case GameManager.Item.TYPE_SUPERBULLET:
                removeSuperBullet();
                break;
        }
        Object.Destroy(this.gameObject);
    }

	// Update is called once per frame
	void Update () {
        // While time is stopped the countdown pauses, so the effect lasts longer in real time.
        if(GameManager.getInstance().timeStop){
            return;
        }
        time -= Time.deltaTime;
        if (time <= 0)
        {
            DestoryItem();
        }
        else if (GameManager.getInstance().playerControl.isDead)
        {
            DestoryItem();
        }
	}

    void removeSuperBullet()
    {
        // As with the shield, super bullets stay while another use of this prefab is registered.
        if (!GameManager.getInstance().giftUses.ContainsKey(this.item.prefab) || GameManager.getInstance().giftUses[this.item.prefab] == null)
        {
            GameManager.getInstance().playerControl.setSuperBullets(false);
        }
    }
    void removeDefItem()
    {
        // The shield is only cleared when the prefab's key is gone or empty, meaning no other
        // shield use outlived this one.
        if (!GameManager.getInstance().giftUses.ContainsKey(this.item.prefab) || GameManager.getInstance().giftUses[this.item.prefab] == null)
        {
            this.player.isDef = false;
            GameManager.getInstance().playerControl.disposeDef();
        }
    }

    void removeLevelItem()
    {
        // If removing the bonus would go below the base level, the level field is set to 0 instead
        // of being reduced.
        if (this.player.getCStgLevel() - this.clevelUp < this.player.baseCLevel)
        {
            this.player.clevel = 0;
        }
        else
        {
            this.player.clevel -= (int)this.clevelUp;
        }
        if (this.player.getWStgLevel() - this.wlevelUp < this.player.baseWLevel)
        {
            this.player.wlevel = 0;
        }
        else {
            this.player.wlevel -= (int)this.wlevelUp;
        }
    }

    void removeMagicItem()
    {
        // The floor at zero keeps the counter from going negative.
        if (this.player.isMagic > 0)
        {
            this.player.isMagic--;
        }
    }

}
