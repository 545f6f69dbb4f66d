// A store item: the snake type (item), the store's product ID, the name and the store's title.
public class PurchaseInfo
{
	public int		item		= -1;
	public string	purchaseID	= string.Empty;
	public string	name		= string.Empty;
	public string	title		= string.Empty;

	public PurchaseInfo()
	{
	}

	public PurchaseInfo(int item, string purchaseID, string name, string title)
	{
		this.item		= item;
		this.purchaseID	= purchaseID;
		this.name		= name;
		this.title		= title;
	}
}
