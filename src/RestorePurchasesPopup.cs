// Restore purchases: MainMenu presents it and starts the restore; the outcome shows through the
// "ui" context (restorePurchases.status: empty while it runs, then "success" or "fail"), which UiUtils fills.
public class RestorePurchasesPopup : PopupMenu
{
}
