// The same ValriRix classes appear under two prefixes (ASN / BELLARIA) in the first commit.
// One class is written; these aliases point the other name at it (for this project's files).
global using BELLARIAThemeManager = ValriRix.ASNThemeManager;
global using BELLARIAThemes = GeneralLib.Export.ASNThemes;
global using BELLARIARenderer = ValriRix.ASNRenderer;
global using BELLARIAPanel = ValriRix.ASNPanel;
global using BELLARIAProgressBar = ValriRix.ASNProgressBar;
