/// <summary>
/// Mutable two-value holder; unlike KeyValuePair, both Key and Value can be reassigned after
/// construction.
/// </summary>
public class PMPair<T, K> {
	
	private T key;
	private K value;
	public PMPair( T key, K value) {
		this.key = key;
		this.value = value;
	}
	
	public T Key {
		get { 
			return this.key; 
		} 
		set { 
			this.key = value; 
		} 
	}   
	
	public K Value
	{
		get { 
			return this.value; 
		} 
		set { 
			this.value = value; 
		}
	}
}
