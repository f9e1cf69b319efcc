/// <summary>
/// This class save the 2d array to flat array 1d. All operations consume the same amount of time with one memory allocation. To speed up the time ussualy U = row + i * Width;
/// </summary>
/// <example>
/// int size = 4;
/// FlatArrayTO2D<int> flat2darray = new FlatArrayTO2D<int>( pIntArray, size );
/// flat2darray[x, y] = 666;
/// </example>
public class FlatArrayTO2D< T >{
	
	/// <summary>
	/// The array
	/// </summary>
	private T[] mArray;

	/// <summary>
	/// The sqrt(size of mArray)
	/// </summary>	
	private int mSqrtSize;
	
	public FlatArrayTO2D( T[] pArray, int pSqrtSize )
	{
		mArray = pArray;
		
		mSqrtSize = pSqrtSize;
	}
	
	/// <summary>
	/// Copies a jagged array that must be at least pSize x pSize. Only the top-left pSize x pSize
	/// part is used.
	/// </summary>
	public FlatArrayTO2D( T[][] pArray, int pSize )
	{
		mSqrtSize = pSize;
		
		mArray = new T[ mSqrtSize * mSqrtSize ];
		
		for(int i = 0; i < mSqrtSize; i++)
			for(int j = 0; j < mSqrtSize; j++)
				this[i, j] = pArray[i][j];
	}
	
	public int CntRows { get{ return mSqrtSize; } }
	
	public T this[ int x, int y ]{
		// Row-major: index = x * size + y. For size 4, [2,3] maps to 11. Indexes are not checked
		// per axis.
		get { return this.mArray[ x * mSqrtSize + y ]; }
		set { this.mArray[ x * mSqrtSize + y ] = value; }
	}
	
}
