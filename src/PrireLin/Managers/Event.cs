/*
 * Immutable record of one dispatched event: the object it concerns, its name and its argument
 * array, all fixed by the constructor.
 */
using PrireLin.Log;

namespace PrireLin.Managers
{
    class Event
    {
		private object _context;
		private string _name;
        private object[] _data;

		public Event( object context, string name, object[] data )
		{
            _context = context;
			_name = name;
            _data = data;
		}

		public object context
		{
            get { return _context; }
		}

		public string name
		{
            get { return _name; }
		}

        public object[] data
		{
            get { return _data; }
		}


    }
}
