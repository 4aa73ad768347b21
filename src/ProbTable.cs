using UnityEngine;

public class ProbTable : MonoBehaviour {

	[System.Serializable]
	public struct Element
	{
		public int id;
		public float prob;//probability
	}

	[System.Serializable]
	public struct ProbTableCol
	{
		public Element[] col;
		public float minInClusivePeriod;
		public float maxExclusivePeriod;
	}

	public ProbTableCol[] probTable;

	/// <summary>
	/// prob values are percentages; a column's probs should add to 100.
	/// </summary>
	public int getRandomId( float period ){
		// A period outside every column gives -1, which throws when used as an index.
		int index = indexOf( period );
		int rndNum = Random.Range( 0, 100 );
		float added = 0.0f;
		for( int i = 0 ; i < probTable[index].col.Length ; i++ ){
			added += probTable[index].col[i].prob;
			// rndNum is 0 to 99; e.g. probs 30, 70: 0–29 gives the first id, 30–99 the second.
			if ( rndNum < added ) {
				//occure specific item id  
				return probTable[index].col[i].id;
			}
		}
		// Reached only when the probs in the column add to under 100.
		return -1;
	}

	public int indexOf( float period ){
		for( int i = 0 ; i < probTable.Length ; i ++ )
		{
			// Periods are half-open, so adjacent columns can share an edge without overlap.
			if( probTable[i].minInClusivePeriod <= period && period < probTable[i].maxExclusivePeriod )
				return i;
		}
		return -1;
	}
}
