/// <summary>
/// Per-message traffic counter. OnGetDataStream formats index, count and length joined by
/// underscores, e.g. "5_3_120".
/// </summary>
public class NetSurveyItem {

	public NetSurveyItemType m_itemType;
	public int m_msgIndex;
	public int m_nCount;	
	public int m_nLen;

	public string OnGetDataStream()
	{		
		return m_msgIndex.ToString() + "_" + m_nCount.ToString () + "_" + m_nLen.ToString ();
	}
}
