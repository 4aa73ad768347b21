using UnityEngine;
public class TanMath
{
	public static float Abs( float number  ){
		if( number < 0 ) return -number;
		else if( number > 0 ) return number ;
		// Covers 0 and NaN; NaN fails both comparisons.
		return 0;
	}
	
	public static float Abs( int number  ){
		if( number < 0 ) return -number;
		else if( number > 0 ) return number ;
		return 0;
	}

	public static Vector2 whichOneIsNearer( Vector2 a, Vector2 b, Vector2 pivot ){
		float distanceA = Vector2.Distance( a , pivot); 
		//distanceTo instanceMethod is slower then static method but Vector2.Distance() is also utilized widely .. so disregard the demerit
		float distanceB = Vector2.Distance( b , pivot);
		// On a tie b is returned.
		if( distanceA < distanceB ) return a;
		return b;
	}

	/// <summary>
	/// max is exclusive; needs numberOfNumber &lt;= max-min or the loop never ends.
	/// </summary>
	public static int[] randomUniqueValues(int min, int max, int numberOfNumber){
		int[] rndNumber = new int[ numberOfNumber ];

		//duplication value and index of rnd value
		int rnd;
		int p = 0;
		bool hasSameValue = false;

		// When the range holds exactly as many numbers as asked, fill in order: min 2, max 5,
		// count 3 gives 2,3,4.
		if( isNumberOfCaseEqualOne( min , max , numberOfNumber ) ){
			for( int i = 0 ; i < numberOfNumber ; i++ ){
				rndNumber[i] = min+i;
			}
			return rndNumber;
		}

		while (true)
		{
			rnd = Random.Range( min, max );
			// Only the filled part, indexes 0 to p-1, is searched, so the zero defaults are not
			// taken as duplicates.
			if( System.Array.IndexOf( rndNumber , rnd , 0 , p ) >= 0 ) hasSameValue = true;
			//if rnd exist in rndNumber already ... then assign to rnd again 			
			else{
				//so ... not contained this rnd... save it to that array.
				rndNumber[p] = rnd;
				p++;
				if( numberOfNumber.Equals(p) )
				{
					return rndNumber;
				}
			}
			hasSameValue = false;
		}
	}

	private static bool isNumberOfCaseEqualOne( int min, int max, int numberOfNumber ){
		if( (max-min).Equals( numberOfNumber ) ) return true;
		
		return false;
	}
	
	public static bool isContain(int[] array, int checkElement){
		for (int i =0; i < array.Length; i++) { 
			if( array[i].Equals( checkElement ) ) return true;
		}
		return false;
	}
	
	/// <summary>
	/// Values may repeat; max is exclusive as in Random.Range.
	/// </summary>
	public static int[] randomValues(int min, int max, int numberOfNumber){
		int[] rndNumber = new int[ numberOfNumber ];
		for( int i = 0; i < rndNumber.Length; i ++ ){
			rndNumber[i] = Random.Range( min, max );
		}
		return rndNumber;
	}
}
