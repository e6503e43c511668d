/*
 * Pairs a long date value with a byte array, both set at construction and exposed through
 * read-only properties.
 */
namespace VellaNia
{
	public class ListItemTrigger
	{        
        public ListItemTrigger (long date, byte[] data)
        { 
            this.date = date;
            this.data = data;            
        }

        long date;
        public long Date { get { return date; } }

        byte[] data;
        public byte[] Data { get { return data; } }
							
	}
}
