/*
 * Loads tier reward items through an iCDN object, calls InitData on each, then returns the rewards
 * that match a tier index; until Initialise runs, queries return an empty list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class TierRewardManager
{
	List<TierRewardItem> m_tierRewards;
 
  public TierRewardManager()
	{
    m_tierRewards = new List<TierRewardItem>();
	}
    
  ~TierRewardManager()
  {
  }
 
  public void Initialise()
  {
    PopulateTierRewardList();
  }

  private void PopulateTierRewardList()
  {
    iCDN cdnSvc = new iCDN();

	  // If GetObject returns null, the list becomes null, which both loops here check for.
	  m_tierRewards = (List<TierRewardItem>)cdnSvc.GetObject("TierRewardsData/TierRewardsInfo.txt", typeof(List<TierRewardItem>));
		
		if(m_tierRewards != null && m_tierRewards.Count > 0)
		{
			foreach (TierRewardItem tierReward in m_tierRewards)
			{
				tierReward.InitData();
			}
		}
  }

	public List<TierRewardItem> GetRewardsForTier(int _tierIndex)
	{
		List<TierRewardItem> rewardsForTier = new List<TierRewardItem>();

		// A null list gives a new empty list, never null.
		if(m_tierRewards != null)
		{
			for (int i = 0; i < m_tierRewards.Count; i++)
			{
				if(m_tierRewards[i].TierIndex == _tierIndex)
				{
					rewardsForTier.Add(m_tierRewards[i]);
				}
			}
		}

		return rewardsForTier;
	}
}
