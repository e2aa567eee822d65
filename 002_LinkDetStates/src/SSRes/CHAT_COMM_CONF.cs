namespace SSRes
{
    public enum CHAT_COMM_CONF
    {
    }
}
