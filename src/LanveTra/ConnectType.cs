/*
 * The three connection kinds: serial COM port, GPIB and Ethernet.
 */
namespace LanveTra
{
    public enum ConnectType
    {   
        COM =0,
        GPIB = 1, 
        Ethernet = 2
    };
}
