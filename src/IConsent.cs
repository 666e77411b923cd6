/// <summary>
/// Consent contract with separate calls to set consent and to change it.
/// </summary>
public interface IConsent
{
	void SetConsent(bool hasConsent);

	void ChangeConsent(bool changeConsent);
}
