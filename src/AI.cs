/*
 * Drives a computer opponent on a 10 by 10 battle map. A lazily created singleton reads the map
 * once to build a pool of open cells, registers hited as the map's hit callback, and derives an
 * energy budget that filters which items it may use. Each turn DoNextStep delays either a skill
 * attempt or a shot. Shots prefer follow-up cells that hited queues after a hit and otherwise pick
 * randomly from the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI : MonoBehaviour {
    protected static AI m_instence;
    /// <summary>
    /// Cells still worth targeting, filled once with every grid whose type was None; cells leave it
    /// when shot at or found no longer None and are never added back.
    /// </summary>
    protected List<GameVector2> ChoicedPos = new List<GameVector2>();
    /// <summary>
    /// Follow-up targets built by hited and consumed from the front by TryGetPos; while it holds
    /// entries DoNextStep never chooses a skill.
    /// </summary>
    protected List<GameVector2> m_willAttackPos = new List<GameVector2>();

	/// <summary>
	/// (-1,-1) means no hit is being followed.
	/// </summary>
	protected GameVector2 m_LastHitedAttackPos = new GameVector2(-1,-1);
    protected int AIPower = 100;
    protected List<ItemData> CanUsedItem = new List<ItemData>();

    public static AI Instence
    {
        get
        {
            if (m_instence == null)
            {
                GameObject item = new GameObject();
                item.name = "AI";
                m_instence = item.AddComponent<AI>();
                // If InitAI fails it sets m_instence back to null, so this getter returns null and
                // the next access creates another object.
                m_instence.InitAI();
            }

            return m_instence;
        }
    }

	#region 初始化Ai
	
	private void InitAI()
	{
		if(Battle.Instance != null)
		{
			//加载坐标
			for(int i=0;i<10;i++)
			{
				for(int j=0;j<10;j++)
				{
					if (Battle.Instance.m_GameMap.Blocks[i,j] == GameEnumDefine.E_MapGridType.None)
					{
						GameVector2 vector = new GameVector2(i,j);
						ChoicedPos.Add (vector);
					}
				}
			}

			Battle.Instance.m_GameMap.HitCallBack = hited;

			
			// Example: an EnergyCost of 30 leaves AIPower 70, so only items whose expend is at
			// most 70 are kept.
			AIPower = 100 - Battle.Instance.GameStatis.BattleStatis[1].EnergyCost;
			int[] outEnemyReward = { 2001,2002,2003,2005,2006};
			foreach(int item in outEnemyReward)
			{
				ItemData temp = GameData.DataManger.GetItemData(item);
				if (temp.expend <= AIPower)
					CanUsedItem.Add(temp);
			}
		}
		else
		{
			Debug.LogError("初始化Ai 失败");
			m_instence = null;
		}
		
	}
	
	#endregion
	
	#region AI Order
	/// <summary>
	/// Static retry budget for TryUseSkill; every attempt, recursive retries included, spends one,
	/// and reaching zero switches to a shot.
	/// </summary>
	protected static int  skillcount = 10;
	/// <summary>
	/// 下一步
	/// </summary>
    public  void DoNextStep()
    {
        // The integer Random.Range excludes 100, so the skill branch is taken on 80 of 100 values.
        if ( CanUsedItem.Count > 0 && m_willAttackPos.Count<=0 && Random.Range(0,100)< 80)
        {
            this.Invoke("TryUseSkill", 2);
        }
        else
        {
            this.Invoke("TryGetPos",3);
        }
	}

    /// <summary>
    /// 攻击
    /// </summary>
    public void TryUseSkill()
    {
        skillcount--;
        if (skillcount <= 0 || CanUsedItem.Count  == 0)
        {
            TryGetPos();
            skillcount = 10;
            return;
        }

        ItemData item = CanUsedItem[Random.Range(0,CanUsedItem.Count)];
        if(AIPower >= item.expend)
        {
            GameVector2 _vector = ChoicedPos[Random.Range(0, ChoicedPos.Count)];
            if (Battle.Instance.m_GameMap.Blocks[_vector.X, _vector.Y] == GameEnumDefine.E_MapGridType.None)
            {
                List<GameVector2> itemGrounds = GameMap.GetItemGrounds(_vector, item);
                int canUsedCount = 0;
                foreach (GameVector2 itemGround in itemGrounds)
                {
                    if (Battle.Instance.m_GameMap.Blocks[itemGround.X, itemGround.Y] == GameEnumDefine.E_MapGridType.None)
                        canUsedCount++;
                }
                
                // At least half the item's footprint must be open; with occupied 5 this needs 3
                // open cells.
                if (canUsedCount >= item.occupied * 0.5f)
                {
                    Debug.Log("Try Use Skill :" + item.id + " pos:" + _vector);
                    if (Battle.Instance.SkillRelease(Battle.Instance.m_GameMap, item, _vector, new List<GameVector2>()))
                    {
                        skillcount = 10;
                        // A successful release resets the retry budget and pays the item's cost.
                        AIPower -= item.expend;
                    }
                    else
                        TryUseSkill();
                }
                else
                {
                    Debug.Log("Try failed : NOT GOOD POS");
                    TryUseSkill();
                }
            }
            else
            {
                Debug.Log("Try failed : USED POS");
                // A spent cell leaves the pool so later picks skip it.
                ChoicedPos.Remove(_vector);
                TryUseSkill();
            }
        }
        else
        {
            Debug.Log("Try failed : DONT HAVE POWER");
            // AIPower only ever decreases, so an item it cannot afford now is dropped for good.
            CanUsedItem.Remove(item);
            TryUseSkill();
        }

    }

	/// <summary>
	/// 投弹
	/// </summary>
	public void TryGetPos(){
		GameVector2 _vector = new GameVector2(-1,-1);
		
		if (m_willAttackPos.Count > 0) {
			while(m_willAttackPos.Count > 0)
			{
				GameVector2 temp = m_willAttackPos[0];
				m_willAttackPos.Remove (m_willAttackPos[0]);
				// Queued entries are discarded when CheackBorder returns true or the cell is no
				// longer None, until one usable cell is found.
				if (! GameVector2.CheackBorder(temp) ){
					if( Battle.Instance.m_GameMap.Blocks[temp.X, temp.Y] == GameEnumDefine.E_MapGridType.None)
					{
						_vector = temp;
						break;
					}
				}
			}

		} 

		// No usable queued cell was found, so fall back to a random cell from the pool.
		if (_vector == new GameVector2(-1,-1)) {
			_vector = ChoicedPos [Random.Range (0, ChoicedPos.Count)];
		}
		
		ChoicedPos.Remove (_vector);
		if (Battle.Instance.m_GameMap.Blocks [_vector.X, _vector.Y] == GameEnumDefine.E_MapGridType.None) {
			Battle.Instance.DamageBlock (Battle.Instance.m_GameMap, _vector);
			Debug.Log("AI DamageBlock___" + _vector);
		} else {
			// The chosen cell was already spent; it has been removed, so the retry draws again.
			TryGetPos ();
		}
	
	}

	/// <summary>
	/// 投弹返回
	/// </summary>
	/// <param name="ShipCrush">If set to <c>true</c> ship crush.</param>
	/// <param name="hitPos">Hit position.</param>
	public void hited(bool ShipCrush,GameVector2 hitPos){
		// A sinking ends the chase: both the follow-up queue and the last hit are reset.
		if(ShipCrush)//沉没
		{
			m_LastHitedAttackPos = new GameVector2(-1,-1);
			m_willAttackPos.Clear();
		}else{//击中
			if(m_LastHitedAttackPos != new GameVector2(-1,-1))//上一次存在
			{
				m_willAttackPos.Clear();

				int distanceX = Mathf.Abs(m_LastHitedAttackPos.X - hitPos.X);
				int distanceY = Mathf.Abs(m_LastHitedAttackPos.Y - hitPos.Y);

				// Example: last hit (3,4), new hit (4,4) gives distanceX 1, queuing (4,4), (2,4),
				// (5,4) and (3,4); TryGetPos later skips cells that are not None.
				if(distanceX != 0)
				{	
					GameVector2 lastNext = m_LastHitedAttackPos + new GameVector2(1,0);
					GameVector2 lastPrev = m_LastHitedAttackPos + new GameVector2(-1,0);

					GameVector2 hitNext = hitPos + new GameVector2(1,0);
					GameVector2 hitPrev = hitPos + new GameVector2(-1,0);

					if(!m_willAttackPos.Contains(lastNext))
						m_willAttackPos.Add(lastNext);
					if(!m_willAttackPos.Contains(lastPrev))
						m_willAttackPos.Add(lastPrev);
					if(!m_willAttackPos.Contains(hitNext))
						m_willAttackPos.Add(hitNext);
					if(!m_willAttackPos.Contains(hitPrev))
						m_willAttackPos.Add(hitPrev);

				}else if(distanceY != 0){
					GameVector2 lastNext = m_LastHitedAttackPos + new GameVector2(0,1);
					GameVector2 lastPrev = m_LastHitedAttackPos + new GameVector2(0,-1);
					GameVector2 hitNext = hitPos + new GameVector2(0,1);
					GameVector2 hitPrev = hitPos + new GameVector2(0,-1);
					if(!m_willAttackPos.Contains(lastNext))
						m_willAttackPos.Add(lastNext);
					if(!m_willAttackPos.Contains(lastPrev))
						m_willAttackPos.Add(lastPrev);
					if(!m_willAttackPos.Contains(hitNext))
						m_willAttackPos.Add(hitNext);
					if(!m_willAttackPos.Contains(hitPrev))
						m_willAttackPos.Add(hitPrev);
				}
			
			}else{//上一次不存在

				// With no earlier hit, the cells around this hit are queued.
				hitPos.getGroundVector_Four(ref m_willAttackPos);

			}

			if(m_willAttackPos.Count > 0)
				m_willAttackPos = ListRandom(m_willAttackPos);
			m_LastHitedAttackPos = hitPos;

		}

	}

	/// <summary>
	/// 打乱List
	/// </summary>
	/// <returns>The random.</returns>
	/// <param name="myList">My list.</param>
	private List<GameVector2> ListRandom(List<GameVector2> myList)  
	{
		int mTemp = 0;
		GameVector2 temp = new GameVector2(0,0);
		
		//赋值list  
		for (int i = 0; i < myList.Count; i++)  
		{  
			// Each index is swapped with a random index anywhere in the list; the list is changed
			// in place and returned.
			mTemp = Random.Range(0, myList.Count);//随机产生一个数  
			
			if (mTemp != i)//打乱数组  
			{  
				temp = myList[i];  
				myList[i] = myList[mTemp];  
				myList[mTemp] = temp;  
			}  
		}  

		return myList;
	}

	#endregion  

}
