/// <summary>
/// Three ad variants; standard, value zero, is the default.
/// </summary>
public enum AdVariant {
	standard,
	background,
	main_menu
}
