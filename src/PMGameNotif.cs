/*
 * Holds one notification: the message, the time it fires, and a dictionary of extra parameters.
 */
using System;
using System.Collections;

public struct PMGameNotif
{
	public PMGameNotif(string message, DateTime fireDate, IDictionary parameters)
	{
		this.message = message;
		this.fireDate = fireDate;
		this.parameters = parameters;		
	}

	public string message;
	public DateTime fireDate;
	public IDictionary parameters;
}
