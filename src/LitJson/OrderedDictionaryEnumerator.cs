/*
 * Adapts a generic enumerator of string-to-JsonData pairs to the non-generic
 * IDictionaryEnumerator; every member delegates to the wrapped enumerator, so position and order
 * are its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LitJson {
	#region OrderedDictionaryEnumerator
	internal class OrderedDictionaryEnumerator : IEnumerator, IDictionaryEnumerator {

		IEnumerator<KeyValuePair<String, JsonData>> list_enumerator;

		public object Current {
			// Each read builds a new DictionaryEntry from the wrapped pair and boxes it.
			get { return Entry; }
		}

		public DictionaryEntry Entry {
			get {
				KeyValuePair<String, JsonData> curr = list_enumerator.Current;
				return new DictionaryEntry (curr.Key, curr.Value);
			}
		}

		public object Key {
			get { return list_enumerator.Current.Key; }
		}

		public object Value {
			get { return list_enumerator.Current.Value; }
		}

		public OrderedDictionaryEnumerator (IEnumerator<KeyValuePair<String, JsonData>> enumerator) {
			list_enumerator = enumerator;
		}

		public bool MoveNext () {
			return list_enumerator.MoveNext ();
		}

		public void Reset () {
			list_enumerator.Reset ();
		}
	}
	#endregion
}
