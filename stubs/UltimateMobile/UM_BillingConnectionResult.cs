// Stand-in for Ultimate Mobile's UM_BillingConnectionResult: the answer to connecting to the billing service.
public class UM_BillingConnectionResult
{
	public bool isSuccess;
	public string message;
}
