using UnityEngine;

public class EnemyZController 
{
	public static int[] _Row_Counter = {10,10,10,10,10};
	
	public static int GetRowCounter(int index)
	{
		_Row_Counter[index]++;
		if(_Row_Counter[index] >= 30)
		{
			_Row_Counter[index] = 0;
		}
		return _Row_Counter[index];
	}
	
	/// <summary>
	/// Returns the current value and then advances it. Values run 10..99 and wrap to 10, so a row
	/// gives out 90 offsets before repeating.
	/// </summary>
	public static int GetRowZPos(int Row)
	{
		//get the return value now
		 int rtn = _Row_Counter[Row];
		//increase the counter for next plant
		_Row_Counter[Row]++;
        
		//if the counter >= 100, commence the counter again
		if (_Row_Counter[Row] >= 100)
			_Row_Counter[Row] = 10;
		
		return rtn;
	}
}
