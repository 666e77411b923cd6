/// <summary>
/// Cross-promotion selection: register apps, get the next app overall or for one ad format,
/// optionally after a given banner app, record clicks, and check whether an app may be shown.
/// </summary>
public interface IPMCrossPromoLogic
{
	void AddApplication(PMCrossPromoApplication app);

	PMCrossPromoApplication GetNextApp();

	PMCrossPromoApplication GetNextAppWithBanner(PMCrossPromoApplication lastApp = null);

	PMCrossPromoApplication GetNextAppWithScreenAd();

	PMCrossPromoApplication GetNextAppWithVideoAd();

	PMCrossPromoApplication GetNextAppWithInterstitialVideoAd();

	void CrossPromoWasClicked(PMCrossPromoApplication app);

	bool CanShowApp(PMCrossPromoApplication app);
}
