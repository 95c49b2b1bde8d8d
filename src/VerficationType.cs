/// <summary>
/// Purpose of a verification code sent through the web API's bind/sendcode-old (the "type" form
/// field). SecurityLayer uses 1 to 4 for phone, mail, WeChat and the password reset.
/// </summary>
public enum VerficationType
{
    VT_TransferRole = 5,
}
