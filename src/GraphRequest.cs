/*
 * Graph request data: a path, an HTTP method, parameters and a completion callback.
 */
using System;
using System.Collections.Generic;

public struct GraphRequest
{
	public string path;

	public HTTPMethod httpMethod;

	public Action<string, object> completionHandler;

	public Dictionary<string, object> parameters;
}
