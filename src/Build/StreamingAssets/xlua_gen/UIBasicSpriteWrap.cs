/*
 * Exposes UIBasicSprite properties to Lua: __Register fills the type's getter and setter tables
 * with one static callback per property and installs a constructor callback that always refuses.
 * Each callback follows one shape. It finds the ObjectTranslator for the Lua state L and takes the
 * sprite from stack slot 1. A getter then pushes the property value and returns 1; a setter reads
 * slot 2 into the property and returns 0. Any C# exception inside a callback is caught and raised
 * as a Lua error carrying the exception text. Fifteen properties get getters, and ten of those
 * also get setters.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using UnityEngine;
    using XLua;

    public class UIBasicSpriteWrap
    {
        public static void __Register(System.IntPtr L)
        {
            // Every callback repeats this lookup by L, because the class keeps no translator of
            // its own between calls.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(UIBasicSprite);
            // The trailing 15 and 10 equal the getter and setter registrations below, so adding or
            // removing a property means changing these counts as well as the RegisterFunc calls.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 15, 10);
			
			// The string is the key Lua code indexes with, so reading sprite.type in Lua runs
			// _g_get_type; the same name is registered separately under GETTER_IDX and SETTER_IDX
			// for reads and writes.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "type", _g_get_type);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "flip", _g_get_flip);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "fillDirection", _g_get_fillDirection);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "fillAmount", _g_get_fillAmount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "minWidth", _g_get_minWidth);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "minHeight", _g_get_minHeight);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "invert", _g_get_invert);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "hasBorder", _g_get_hasBorder);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "premultipliedAlpha", _g_get_premultipliedAlpha);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pixelSize", _g_get_pixelSize);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "centerType", _g_get_centerType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "leftType", _g_get_leftType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "rightType", _g_get_rightType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "bottomType", _g_get_bottomType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "topType", _g_get_topType);
            // Only ten setters are registered, so minWidth, minHeight, hasBorder,
            // premultipliedAlpha and pixelSize have a getter but no setter entry and are read-only
            // from Lua.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "type", _s_set_type);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "flip", _s_set_flip);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "fillDirection", _s_set_fillDirection);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "fillAmount", _s_set_fillAmount);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "invert", _s_set_invert);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "centerType", _s_set_centerType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "leftType", _s_set_leftType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "rightType", _s_set_rightType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "bottomType", _s_set_bottomType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "topType", _s_set_topType);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, 
                null, null, null);

            // __CreateInstance is registered here as the callback that runs when Lua tries to
            // construct the class.
            Utils.BeginClassRegister(type, L,  __CreateInstance, 1, 0, 0);
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            // No argument check is made, so every attempt from Lua to construct a UIBasicSprite
            // ends in this error, and instances have to come from the C# side.
            return LuaDLL.Lua.luaL_error(L, "UIBasicSprite does not have a constructor!");
        }
		
		
		/// <summary>
		/// The attribute marks the static method as a lua_CSFunction callback that native Lua can
		/// call, which ahead-of-time platforms such as IL2CPP require for callbacks.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_type(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 holds the object the property was read on. The cast throws if that object
                // is not a UIBasicSprite, and the catch below turns the exception into a Lua
                // error.
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // The Type enum value is pushed through the translator, which decides its Lua
                // representation.
                translator.Push(L, gen_to_be_invoked.type);
            
            } catch(Exception gen_e) {
                // The message is the prefix followed by the exception's ToString, so the Lua error
                // shows the exception type, message and stack trace; the return only gives the
                // method its int result.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // One value was pushed, so returning 1 tells Lua the getter produced one result.
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_flip(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // Flip goes through its own push method, while the other enum getters in this
                // class use the generic Push.
                translator.PushUIBasicSpriteFlip(L, gen_to_be_invoked.flip);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_fillDirection(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                translator.Push(L, gen_to_be_invoked.fillDirection);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_fillAmount(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // The float becomes a Lua number, which is a double. For example, a stored 0.1f
                // reads back in Lua as about 0.100000001490116, not as exactly 0.1.
                LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.fillAmount);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_minWidth(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // The int is pushed as a Lua integer, so Lua code sees a whole number rather than
                // a float.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.minWidth);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_minHeight(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // Read-only from Lua, like minWidth; no setter is registered for it.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.minHeight);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_invert(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // The C# bool becomes Lua true or false.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.invert);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_hasBorder(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // hasBorder has no setter, so Lua can only read it.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.hasBorder);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_premultipliedAlpha(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // Read-only from Lua; pushed as a plain boolean.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.premultipliedAlpha);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_pixelSize(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // pixelSize is pushed as a Lua number and has no matching setter.
                LuaDLL.Lua.lua_pushnumber(L, gen_to_be_invoked.pixelSize);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_centerType(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // centerType and the four edge getters below all hand an AdvancedType enum to the
                // generic Push in the same way.
                translator.Push(L, gen_to_be_invoked.centerType);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_leftType(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // Same conversion as centerType, applied to the left edge value.
                translator.Push(L, gen_to_be_invoked.leftType);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_rightType(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // Same conversion as centerType, applied to the right edge value.
                translator.Push(L, gen_to_be_invoked.rightType);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_bottomType(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // Same conversion as centerType, applied to the bottom edge value.
                translator.Push(L, gen_to_be_invoked.bottomType);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_topType(IntPtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
			
                // topType is the last getter and matches the fifteenth GETTER_IDX registration in
                // __Register.
                translator.Push(L, gen_to_be_invoked.topType);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_type(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // In a setter, slot 1 is the sprite being assigned to and slot 2 is the value on
                // the right of the Lua assignment.
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
                // The translator converts slot 2 into the Type enum through the out parameter
                // before the property is written.
                UIBasicSprite.Type gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.type = gen_value;
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // A setter pushes nothing, so it returns 0 results.
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_flip(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
                // Flip is read back with the generic Get, even though its getter pushes with a
                // dedicated method.
                UIBasicSprite.Flip gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.flip = gen_value;
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_fillDirection(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
                // Converted the same way as type, but into the FillDirection enum.
                UIBasicSprite.FillDirection gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.fillDirection = gen_value;
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_fillAmount(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
                // lua_tonumber yields a double that is narrowed to float. Under standard Lua
                // rules, a string such as "0.5" converts to 0.5, while a value that cannot convert
                // reads as 0, so fillAmount becomes 0 without any error.
                gen_to_be_invoked.fillAmount = (float)LuaDLL.Lua.lua_tonumber(L, 2);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_invert(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness, where only nil and false give false. For
                // example, sprite.invert = 0 in Lua sets invert to true.
                gen_to_be_invoked.invert = LuaDLL.Lua.lua_toboolean(L, 2);
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_centerType(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
                // centerType and the four edge setters below all read an AdvancedType from slot 2
                // through the translator.
                UIBasicSprite.AdvancedType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.centerType = gen_value;
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_leftType(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
                // Same conversion as centerType, written to the left edge.
                UIBasicSprite.AdvancedType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.leftType = gen_value;
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_rightType(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
                // Same conversion as centerType, written to the right edge.
                UIBasicSprite.AdvancedType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.rightType = gen_value;
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_bottomType(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
                // Same conversion as centerType, written to the bottom edge.
                UIBasicSprite.AdvancedType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.bottomType = gen_value;
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_topType(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UIBasicSprite gen_to_be_invoked = (UIBasicSprite)translator.FastGetCSObj(L, 1);
                // A new setter needs both a method like this and a SETTER_IDX registration in
                // __Register, plus a higher setter count in BeginObjectRegister.
                UIBasicSprite.AdvancedType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.topType = gen_value;
            
            } catch(Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
