/// <summary>
/// Consent data: a container holds HTML and pages, each with title, text, link and buttons, whose
/// actions carry a type, consent type and bool.
/// </summary>
internal struct ConsentDataContainer
{
	public string html;
	public ConsentPage[] pages;
}

internal struct ConsentDocument
{
	string html;
	ConsentProvider[] providersAcordeon;
}

internal struct ConsentPage
{
	public string title;
	public string conent;
	public string link;
	public ConsentButton[] buttons;
}

internal struct ConsentButton
{
	ConsentAction[] actions;
	string text;
	string color;
}

internal struct ConsentAction
{
	string type;
	string consent_type;
	bool value;
}

internal struct ConsentProvider
{
	string name;
	string description;
}

#region Enums

public enum ConsentType
{
	analytics,
	iaps,
	multiplayer,
	advertisements,

	/// <summary>
	/// multi sits at 100, apart from the single kinds 0 to 3.
	/// </summary>
	multi = 100
}
#endregion
