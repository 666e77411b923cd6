/*
 * Declares a coin with an int Value and an Action<ICoin> collected event.
 */
using System;

namespace ParkingGame.Pickups.Coins
{
	public interface ICoin 
	{
		int Value { get; }
		event Action<ICoin> CollectedEvent;
	}
}
