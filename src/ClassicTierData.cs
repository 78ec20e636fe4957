using System;

//painter classic tier data
//should be sorted from smaller to greater stage to complete
[Serializable]
public class ClassicTierData
{
	[UnityEngine.Tooltip("stage to complete for receive the tier's chest (starting from 0) - (-1 => receive chest first time user play classic)")]
	public int							m_nStageToComplete							= -1;

	public ClassicTierChest 			m_pClassicTierChest 						= new ClassicTierChest();

	public bool 						IsUnlocked() {
		return (PlayerProgressManager.nClassicBiggestStageCompleted >= m_nStageToComplete);
	}

	public int 							StartFromStage() {
		// This is the stage after the one to complete, capped at 255: -1 gives 0, 4 gives 5, and
		// 300 gives 255.
		if (m_nStageToComplete >= 255) {
			return 255;
		}
		return (m_nStageToComplete + 1);
	}

}
