/*
 * Static helpers shared across scenes: Json.NET wrappers that flatten JSON into string
 * dictionaries, lenient typed readers over those dictionaries, relative-time text built from
 * localized templates, a child-path component lookup, and a reflection-based component copy. The
 * JSON and dictionary readers do not throw on bad or missing input; they fall back to empty
 * tables, empty strings or zero, and the server manager and table loaders read them that way.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using ZalveFen;
/// <summary>
/// 公用函数
/// </summary>
public class PublicFunction {
	public static string TransToJson(Dictionary<string, string> dictionary){
		return JsonConvert.SerializeObject(dictionary);
	}
	/// <summary>
	/// 解析一层的Json对象，值都转为字符串；无法解析时返回空表
	/// </summary>
	public static Dictionary<string, string> DecodeJson(string json){
		Dictionary<string, string> ret = new Dictionary<string, string>();
		JObject obj = Parse(json) as JObject;
		if(obj != null){
			foreach(JProperty property in obj.Properties()){
				// Non-string values become their compact JSON text, so {"a":1,"b":{"c":2}} gives a
				// as "1" and b as {"c":2}; a JSON null becomes the text null.
				ret[property.Name] = property.Value.Type == JTokenType.String ? (string)property.Value : property.Value.ToString(Formatting.None);
			}
		}
		return ret;
	}
	/// <summary>
	/// 解析以序号为键的对象（或数组）的列表，每行一层
	/// </summary>
	public static void DecodeJson(string json, out Dictionary<int, Dictionary<string, string>> rows){
		// Arrays give rows keyed 0, 1, 2 and so on; object keys that do not parse as ints are
		// skipped; any other input gives no rows.
		rows = new Dictionary<int, Dictionary<string, string>>();
		JToken token = Parse(json);
		if(token is JArray){
			for(int i = 0; i < ((JArray)token).Count; i++){
				// Each element is turned back into text so the one-level decoder can parse it
				// again; a non-object element gives an empty row.
				rows[i] = DecodeJson(token[i].ToString());
			}
		}else if(token is JObject){
			foreach(JProperty property in ((JObject)token).Properties()){
				int index;
				if(int.TryParse(property.Name, out index)){
					rows[index] = DecodeJson(property.Value.ToString());
				}
			}
		}
	}
	private static JToken Parse(string json){
		try{
			// Null or empty text and malformed JSON both return null rather than throwing.
			return string.IsNullOrEmpty(json) ? null : JToken.Parse(json);
		}catch(JsonReaderException){
			return null;
		}
	}
	public static string GetStringFromDic(Dictionary<string, string> dic, string key){
		string value;
		// A null table, a missing key or a null value all give an empty string.
		return dic != null && dic.TryGetValue(key, out value) && value != null ? value : string.Empty;
	}
	public static int GetIntFromDic(Dictionary<string, string> dic, string key){
		int value;
		// A failed parse leaves 0, so missing or non-numeric values, including "3.5", read as 0.
		int.TryParse(GetStringFromDic(dic, key), out value);
		return value;
	}
	public static long GetLongFromDic(Dictionary<string, string> dic, string key){
		long value;
		long.TryParse(GetStringFromDic(dic, key), out value);
		return value;
	}
	/// <summary>
	/// 两个时间的间隔：几天前、几小时前、几分钟前、刚刚
	/// </summary>
	public static string DateDiff(DateTime from, DateTime to){
		TimeSpan span = to - from;
		// Checks the largest unit first and truncates: 90 minutes gives 1 hour and 59 seconds
		// gives just now; a negative span also falls through to just now.
		if(span.TotalDays >= 1){
			return PLocalization.Localize("UIPublicDateDay").Replace("{0}", ((int)span.TotalDays).ToString());
		}else if(span.TotalHours >= 1){
			return PLocalization.Localize("UIPublicDateHour").Replace("{0}", ((int)span.TotalHours).ToString());
		}else if(span.TotalMinutes >= 1){
			return PLocalization.Localize("UIPublicDateMinute").Replace("{0}", ((int)span.TotalMinutes).ToString());
		}
		return PLocalization.Localize("UIPublicDateJustNow");
	}
	/// <summary>
	/// 按相对路径（子物体名用/分隔）查找组件，找不到返回null
	/// </summary>
	public static T GetComponentByLocalPath<T>(GameObject root, string path){
		Transform node = root.transform;
		// Each segment picks the first direct child with exactly that name and descends one level.
		foreach(string name in path.Split('/')){
			Transform next = null;
			for(int i = 0; i < node.childCount && next == null; i++){
				if(node.GetChild(i).name == name){
					next = node.GetChild(i);
				}
			}
			if(next == null){
				// A missing segment returns default(T), which is null for component types, instead
				// of throwing.
				return default(T);
			}
			node = next;
		}
		return node.GetComponent<T>();
	}
	/// <summary>
	/// 把from上各组件的字段值复制到to上同类型的组件（没有则添加）
	/// </summary>
	public static void CopyComponent(GameObject from, GameObject to){
		foreach(Component component in from.GetComponents<Component>()){
			// Skipped because every GameObject already has a Transform.
			if(component is Transform){
				continue;
			}
			// An existing component of the same type on the target is reused; otherwise one is
			// added.
			Component target = to.GetComponent(component.GetType()) ?? to.AddComponent(component.GetType());
			// Walks from the concrete type up to the first type in the assembly that defines
			// Component, copying only fields declared by the classes below it.
			for(Type type = component.GetType(); type.Assembly != typeof(Component).Assembly; type = type.BaseType){
				foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
					// Reference fields are copied as references, so the target points at the same
					// objects as the source.
					field.SetValue(target, field.GetValue(component));
				}
			}
		}
	}
}
