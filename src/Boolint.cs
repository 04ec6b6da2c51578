/// <summary>
/// Stato di determinato oggetto che ne definisce un suo comportamento o aspetto visivo.<br/>
/// Il valore dello stato può essere una combinazione di passi intermedi: (1, 2, 4, 5, 8,...)<br/>
/// Esempio di stati: Stato logico, Stato di movimento, Stato di animazione, Stato di aggiornamento,...<br/>
/// </summary>
public class Boolint
{
	
	private uint _flags;

	/// <summary>
	/// Valore dello stato
	/// </summary>
	/// <value>The value.</value>
	public uint value{ get { return _flags; }}
	
	/// <summary>
	/// Determina se il valore di stato è vero (Attivo)
	/// </summary>
	/// <returns><c>true</c> if all bits of the specified val are set; otherwise, <c>false</c>.</returns>
	/// <param name="val">Valore determinato</param>
	public bool isTrue( uint val)
	{
		// Every bit of val must be set: with a value of 5, isTrue(4) is true and isTrue(6) is
		// false.
		return (_flags & val) == val;
	}

	/// <summary>
	/// nverte lo stato di valore determinato da falso in vero OPPURE da vero in falso
	/// </summary>
	/// <param name="val">Valore determinato</param>
	public void toggleFlag( uint val)
	{
		// Flips each bit of val: 5 toggled with 3 gives 6.
		_flags ^= val;
	}
	
	/// <summary>
	/// Imposta lo stato del valore in vero (Attivo)
	/// </summary>
	/// <param name="val">Valore determinato</param>
	public void setTrue(uint val)
	{
		_flags |= val;
	}

	/// <summary>
	/// pone lo stato del valore in falso (Disattivo)
	/// </summary>
	/// <param name="val">Valore determinato</param>
	public void setFalse(uint val)
	{
		// Clears only the bits in val and leaves the others.
		_flags &= ~val;
	}

	public void setValue(uint val)
	{
		// Replaces the whole set of bits.
		_flags = val;
	}

	/// <summary>
	/// Sets or clears every bit of val together.
	/// </summary>
	public void setValue(uint val, bool isTrue)
	{
		if (isTrue)
		{
			setTrue(val);
		}
		else
		{
			setFalse(val);
		}
	}
}
