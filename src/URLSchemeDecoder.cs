/*
 * Fills the scheme, host, path and query fields from a dictionary of URL parts, and splits the
 * query into key-value parameters.
 */
using UnityEngine;
using System.Collections.Generic;

public class URLSchemeDecoder
{
    public string scheme;
    public string host;
    public string query;
    public string path;
    public Dictionary<string, string> parameters;


    public void reload(Dictionary<string, object> data)
    {
        scheme = DictionaryConvert.stringValue(data, "scheme", null);
        host = DictionaryConvert.stringValue(data, "host", null);
        query = DictionaryConvert.stringValue(data, "query", null);
        string path = DictionaryConvert.stringValue(data, "path", null);
        if(!string.IsNullOrEmpty(path) && path.Length > 0)
        {
            // Drops the first character, so "/shop/item" becomes "shop/item".
            this.path = path.Substring(1);
        }
        else
        {
            this.path = string.Empty;
        }
        parameters = new Dictionary<string, string>();
        if(!string.IsNullOrEmpty(query))
        {
            string[] paramStrings = query.Split('&');
            if(paramStrings != null)
            {
                foreach(var item in paramStrings)
                {
                    // "a=1&b=2" gives a→1 and b→2. Pieces without '=' are skipped, and text after
                    // a second '=' is dropped. A repeated key makes Dictionary.Add throw
                    // ArgumentException.
                    string[] kv = item.Split('=');
                    if (kv.Length >= 2)
                    {
                        parameters.Add(kv[0], kv[1]);
                    }
                }
            }
        }
    }
}
