namespace Protocol
{
/// <summary>Protocol enum ENMGIFTQUALITYFLAG (a gift package's bGiftQuality, ssGiftPackageCfg.GetGiftPackageQuality): three tiers, shown
/// blue, purple and gold/red. MenuGiftInfo, ItemPackShop, ItemGiftPackage and MenuBuyGiftResult each spell the tiers their
/// own way (normal, good, excellent; blue, purple, red; blue, purple, gold; normal, luxury, best); the spellings of a tier
/// share its number, as a package of that tier is one quality whichever screen shows it.</summary>
public enum ENMGIFTQUALITYFLAG
{
	ENMGIFTQUALITYFLAG_NORMAL = 0,
	ENMGIFTQUALITYFLAG_BLUE = ENMGIFTQUALITYFLAG_NORMAL,
	ENMQUALITY_FLAG_BLUE = ENMGIFTQUALITYFLAG_NORMAL,
	NMGIFTQUALITY_NORMAL = ENMGIFTQUALITYFLAG_NORMAL,
	ENMGIFTQUALITYFLAG_GOOD = 1,
	ENMGIFTQUALITYFLAG_PURPLE = ENMGIFTQUALITYFLAG_GOOD,
	ENMQUALITY_FLAG_PURPLE = ENMGIFTQUALITYFLAG_GOOD,
	NMGIFTQUALITY_LUXURY = ENMGIFTQUALITYFLAG_GOOD,
	ENMGIFTQUALITYFLAG_EXCELLENT = 2,
	ENMGIFTQUALITYFLAG_RED = ENMGIFTQUALITYFLAG_EXCELLENT,
	ENMQUALITY_FLAG_GOLD = ENMGIFTQUALITYFLAG_EXCELLENT,
	NMGIFTQUALITY_BEST = ENMGIFTQUALITYFLAG_EXCELLENT,
}
}
