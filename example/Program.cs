namespace _CalnoNex_NeverRage.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
        }
    }
}
