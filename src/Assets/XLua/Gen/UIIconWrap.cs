/*
 * Exposes UIIcon to Lua through xLua. __Register fills the Lua-side method, getter and setter
 * tables for UIIcon instances, and builds a class table whose call creates new instances. Each
 * static callback below is a Lua C function: it converts stack values into C# arguments, forwards
 * the call to the UIIcon object, and pushes any result back. Every callback looks up the
 * ObjectTranslator for the calling Lua state, reads the target object from stack slot 1 and reads
 * arguments from slot 2 onward. Any C# exception is caught and turned into a Lua error carrying
 * the exception text, so failures surface in Lua instead of crossing the native boundary.
 */
using System;
using UnityEngine;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Holds only static members and keeps no state between calls. Each callback re-reads the
    /// translator and its target object from the Lua state it receives.
    /// </summary>
    public class UIIconWrap
    {
        /// <summary>
        /// Must run against a Lua state before Lua code can use UIIcon members or its constructor.
        /// The object part and the class part are each bracketed by a Begin/End pair, and each
        /// registration must sit between the matching pair to land in the right table.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
	        // The translator bound to this Lua state converts between Lua stack values and C#
	        // objects for the registration helpers below.
	        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(UIIcon);
			// The trailing counts 0, 20, 9 and 9 equal the number of metamethods, methods, getters
			// and setters registered before EndObjectRegister. Keep them in step when a member is
			// added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 20, 9, 9);
			
			
			// Each name is the key Lua code uses with colon syntax, such as icon:SetBuff(cfg),
			// which puts the icon in slot 1 and cfg in slot 2. Each key maps to the callback of
			// the same name prefixed by _m_.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetBuff", _m_SetBuff);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetEnvironment", _m_SetEnvironment);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetItem", _m_SetItem);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAvatar", _m_SetAvatar);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetActor", _m_SetActor);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetSkill", _m_SetSkill);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetEquip", _m_SetEquip);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetWeaponTypeByRole", _m_SetWeaponTypeByRole);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetWeaponTypeBySkin", _m_SetWeaponTypeBySkin);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetWeaponType", _m_SetWeaponType);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetRoleCircle", _m_SetRoleCircle);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetShop", _m_SetShop);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetMapIcon", _m_SetMapIcon);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetChapter", _m_SetChapter);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAchievementIcon", _m_SetAchievementIcon);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetMissionIcon", _m_SetMissionIcon);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetBox", _m_SetBox);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetActorBG", _m_SetActorBG);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetSize", _m_SetSize);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "FitSize", _m_FitSize);
			
			// Getters are keyed by UIIcon member names, so reading icon.widget in Lua runs
			// _g_get_widget, and assigning icon.widget runs the matching _s_set_widget registered
			// below.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "widget", _g_get_widget);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "tex", _g_get_tex);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "showTip", _g_get_showTip);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "mConfigAvatar", _g_get_mConfigAvatar);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "onClick", _g_get_onClick);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "onHoverIn", _g_get_onHoverIn);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "onHoverOut", _g_get_onHoverOut);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "onPressedDown", _g_get_onPressedDown);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "onPressedUp", _g_get_onPressedUp);
			
			// Every getter above has a matching setter here, so all nine members are both readable
			// and writable from Lua.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "widget", _s_set_widget);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "tex", _s_set_tex);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "showTip", _s_set_showTip);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "mConfigAvatar", _s_set_mConfigAvatar);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "onClick", _s_set_onClick);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "onHoverIn", _s_set_onHoverIn);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "onHoverOut", _s_set_onHoverOut);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "onPressedDown", _s_set_onPressedDown);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "onPressedUp", _s_set_onPressedUp);
            
			// Passes null for all five optional handler arguments, so no extra lookup callbacks
			// are supplied for UIIcon instances beyond the tables filled above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// The class table gets __CreateInstance as its constructor. Nothing is registered
			// between this call and EndClassRegister, so the constructor is the only class-level
			// entry added here.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        
        /// <summary>
        /// Builds a UIIcon when Lua calls the class. MonoPInvokeCallback marks it, like every
        /// callback in this class, as a function that native Lua code calls directly, which
        /// ahead-of-time compiled builds need in order to create a reverse entry point.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            	// lua_gettop gives the number of values on this call's stack, which is all that
            	// was passed in.
            	int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Only a stack of exactly one value is accepted. Any other count skips this block
                // and reaches the invalid-arguments error below.
                if(gen_param_count == 1)
                {
                    UIIcon gen_ret = new UIIcon();
                    // Push hands the new object to Lua, and the return value 1 tells Lua that one
                    // result sits on the stack.
                    translator.Push(L, gen_ret);
                    return 1;
                }
            } catch(Exception gen_e) {
                // Concatenation calls the exception's ToString, so the Lua error message carries
                // the exception type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when no accepted argument pattern matched. The error result is returned
            // straight back to Lua, as on every error path in this class.
            return LuaAPI.luaL_error(L, "invalid arguments to UIIcon constructor!");
            
        }
        
        
        
        
        /// <summary>
        /// Calls SetBuff with the value in slot 2. No argument count or Lua type check is made
        /// first, so a missing or mismatched argument is not caught here and goes on to GetObject
        /// and the cast.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetBuff(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                // Slot 1 holds the object the method was called on. Casting it to UIIcon throws if
                // it is some other C# type, and the catch reports that as a Lua error.
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // The cast throws InvalidCastException if GetObject returns an object that is
                    // not a ConfigBuff, and the catch below turns that into a Lua error.
                    ConfigBuff _cfg = (ConfigBuff)translator.GetObject(L, 2, typeof(ConfigBuff));
                    
                    gen_to_be_invoked.SetBuff( _cfg );
                    
                    
                    
                    // Returning 0 tells Lua this call yields no results, matching the fact that
                    // nothing was pushed.
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Same unchecked single-argument pattern as SetBuff, with a ConfigEnvironment in slot 2.
        /// Only one overload is bound, so there is no dispatch on the argument's type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetEnvironment(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    ConfigEnvironment _cfg = (ConfigEnvironment)translator.GetObject(L, 2, typeof(ConfigEnvironment));
                    
                    gen_to_be_invoked.SetEnvironment( _cfg );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Same unchecked pattern: the ConfigItem read from slot 2 is handed to SetItem as is, and
        /// any extra arguments beyond slot 2 are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetItem(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    ConfigItem _config = (ConfigItem)translator.GetObject(L, 2, typeof(ConfigItem));
                    
                    gen_to_be_invoked.SetItem( _config );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Dispatches between two SetAvatar overloads by inspecting slot 2. A Lua number picks the
        /// integer id form; otherwise a value the translator deems assignable to ConfigAvatar picks
        /// the config form.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetAvatar(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
            
            
            
                // Unlike the single-overload wrappers, overloaded ones check the stack size, so a
                // call with no argument or with extra arguments makes every branch fail.
                int gen_param_count = LuaAPI.lua_gettop(L);
                
                // The number test comes first. For example, icon:SetAvatar(1001) gives a count of
                // 2 and a number type, so SetAvatar(1001) runs without the ConfigAvatar test ever
                // being tried.
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))
                {
                    // xlua_tointeger reads the Lua number in slot 2 as a C# int for the id
                    // overload.
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.SetAvatar( _id );
                    
                    
                    
                    return 0;
                }
                // Reached for any non-number second value, and runs only if the translator judges
                // that value assignable to ConfigAvatar.
                if(gen_param_count == 2&& translator.Assignable<ConfigAvatar>(L, 2))
                {
                    ConfigAvatar _ConfigAvatar = (ConfigAvatar)translator.GetObject(L, 2, typeof(ConfigAvatar));
                    
                    gen_to_be_invoked.SetAvatar( _ConfigAvatar );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A call such as icon:SetAvatar(1, 2) has a count of 3, so it matches neither branch
            // and ends here with an error naming SetAvatar.
            return LuaAPI.luaL_error(L, "invalid arguments to UIIcon.SetAvatar!");
        }
        
        /// <summary>
        /// SetActor uses the same two-way dispatch as SetAvatar: a number goes to the integer
        /// overload, and an object assignable to ConfigActor goes to the config overload.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetActor(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
                
                // lua_type only inspects slot 2 without converting it, so a failed test leaves the
                // stack unchanged for the next branch to examine.
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.SetActor( _id );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& translator.Assignable<ConfigActor>(L, 2))
                {
                    ConfigActor _ConfigActor = (ConfigActor)translator.GetObject(L, 2, typeof(ConfigActor));
                    
                    gen_to_be_invoked.SetActor( _ConfigActor );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Any call without exactly one usable argument lands here. For example,
            // icon:SetActor() leaves only the object on the stack, giving a count of 1, so both
            // branches fail.
            return LuaAPI.luaL_error(L, "invalid arguments to UIIcon.SetActor!");
        }
        
        /// <summary>
        /// SetSkill follows the same dispatch: a number first for the skill id, then a ConfigSkill
        /// object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetSkill(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
                
                // lua_type reports only the number type, not whether the value is whole, so any
                // Lua number takes this branch and is passed on to xlua_tointeger.
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.SetSkill( _id );
                    
                    
                    
                    return 0;
                }
                // Chosen only when slot 2 holds a non-number that the translator accepts as a
                // ConfigSkill; otherwise control falls to the error below.
                if(gen_param_count == 2&& translator.Assignable<ConfigSkill>(L, 2))
                {
                    ConfigSkill _ConfigSkill = (ConfigSkill)translator.GetObject(L, 2, typeof(ConfigSkill));
                    
                    gen_to_be_invoked.SetSkill( _ConfigSkill );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to UIIcon.SetSkill!");
        }
        
        
        /// <summary>
        /// SetEquip takes the ConfigEquipmentStat in slot 2 with no count or type check, like
        /// SetBuff.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetEquip(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    ConfigEquipmentStat _data = (ConfigEquipmentStat)translator.GetObject(L, 2, typeof(ConfigEquipmentStat));
                    
                    gen_to_be_invoked.SetEquip( _data );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetWeaponTypeByRole passes slot 2 on as an int role id.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetWeaponTypeByRole(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    // No lua_type test guards this read, unlike the overloaded wrappers, so a
                    // non-number argument is converted by whatever xlua_tointeger yields for it.
                    int _RoleId = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.SetWeaponTypeByRole( _RoleId );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetWeaponTypeBySkin follows the same unchecked integer pattern, here with a skin id.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetWeaponTypeBySkin(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    int _SkinId = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.SetWeaponTypeBySkin( _SkinId );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetWeaponType passes the string taken from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetWeaponType(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    // lua_tostring follows Lua's conversion rules, so a number argument such as 3
                    // reaches SetWeaponType as the text "3".
                    string _weapontype = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.SetWeaponType( _weapontype );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetRoleCircle passes an integer from slot 2 without checking its Lua type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetRoleCircle(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    int _circle = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.SetRoleCircle( _circle );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetShop passes the ConfigShop in slot 2 with no count or type check.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetShop(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    ConfigShop _shopinfo = (ConfigShop)translator.GetObject(L, 2, typeof(ConfigShop));
                    
                    gen_to_be_invoked.SetShop( _shopinfo );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetMapIcon and SetChapter below both take a ConfigChapter from slot 2. Their wrappers
        /// differ only in which UIIcon method they call.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetMapIcon(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    ConfigChapter _chapter = (ConfigChapter)translator.GetObject(L, 2, typeof(ConfigChapter));
                    
                    gen_to_be_invoked.SetMapIcon( _chapter );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// Same as SetMapIcon, but forwarding the ConfigChapter to SetChapter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetChapter(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    ConfigChapter _chapter = (ConfigChapter)translator.GetObject(L, 2, typeof(ConfigChapter));
                    
                    gen_to_be_invoked.SetChapter( _chapter );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetAchievementIcon passes slot 2 as a string, read with the same lua_tostring conversion
        /// as SetWeaponType.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetAchievementIcon(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    string _icon = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.SetAchievementIcon( _icon );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetMissionIcon reads its string argument from slot 2 the same way as SetAchievementIcon.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetMissionIcon(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    string _icon = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.SetMissionIcon( _icon );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetBox reads two arguments: an integer from slot 2 and a boolean from slot 3.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetBox(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    int _type = LuaAPI.xlua_tointeger(L, 2);
                    // lua_toboolean follows Lua truth rules: only nil and false give false, so 0
                    // or "" pass true. Leaving the argument out, as in icon:SetBox(1), reads an
                    // empty slot and passes false.
                    bool _useTip = LuaAPI.lua_toboolean(L, 3);
                    
                    gen_to_be_invoked.SetBox( _type, _useTip );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetActorBG takes a ConfigActor but has only one overload and no type test, so there is
        /// no number form here: slot 2 always goes through GetObject as a ConfigActor.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetActorBG(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    ConfigActor _config = (ConfigActor)translator.GetObject(L, 2, typeof(ConfigActor));
                    
                    gen_to_be_invoked.SetActorBG( _config );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// SetSize reads width and height from slots 2 and 3. For example, icon:SetSize(64, 32)
        /// calls SetSize(64, 32).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetSize(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
                {
                    int _w = LuaAPI.xlua_tointeger(L, 2);
                    int _h = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.SetSize( _w, _h );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        /// <summary>
        /// FitSize takes no arguments. Only the target in slot 1 is read, and extra values are
        /// ignored because the stack size is never checked.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_FitSize(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.FitSize(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
        }
        
        
        
        
        /// <summary>
        /// Getters read a member of the object in slot 1 and push it. The final return 1 runs only
        /// after a successful push and tells Lua one value is returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_widget(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                // Push chooses the Lua form of the value from its C# type, here the UIWidget held
                // in widget.
                translator.Push(L, gen_to_be_invoked.widget);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Same getter pattern, pushing the UITexture held in tex.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_tex(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.tex);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// showTip is a bool, so it is pushed with lua_pushboolean as a plain Lua boolean instead
        /// of going through the translator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_showTip(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.showTip);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the ConfigAvatar held in mConfigAvatar, which Lua can also replace through the
        /// matching setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_mConfigAvatar(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.mConfigAvatar);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// This and the four getters after it push the OnCB delegate currently stored in each
        /// member, which is the same value the setters further down replace.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_onClick(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.onClick);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the delegate held in onHoverIn.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_onHoverIn(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.onHoverIn);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the delegate held in onHoverOut.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_onHoverOut(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.onHoverOut);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the delegate held in onPressedDown.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_onPressedDown(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.onPressedDown);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the delegate held in onPressedUp, the last of the five callback members.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_onPressedUp(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.onPressedUp);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        /// <summary>
        /// Setters take the new value from slot 2 and return 0 because they push nothing back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_widget(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                // The cast throws if GetObject returns something other than a UIWidget, and the
                // catch reports that as a Lua error.
                gen_to_be_invoked.widget = (UIWidget)translator.GetObject(L, 2, typeof(UIWidget));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same setter pattern for tex, converting slot 2 to a UITexture.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_tex(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.tex = (UITexture)translator.GetObject(L, 2, typeof(UITexture));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_showTip(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                // Lua truth rules apply: icon.showTip = 0 stores true, and only nil or false store
                // false.
                gen_to_be_invoked.showTip = LuaAPI.lua_toboolean(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces mConfigAvatar with the ConfigAvatar converted from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_mConfigAvatar(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.mConfigAvatar = (ConfigAvatar)translator.GetObject(L, 2, typeof(ConfigAvatar));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_onClick(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                // GetDelegate wraps the Lua value in slot 2 as a UIIcon.OnCB. Plain assignment
                // replaces any handler already stored instead of adding to it, so only the last
                // one assigned is kept.
                gen_to_be_invoked.onClick = translator.GetDelegate<UIIcon.OnCB>(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same replacing assignment as onClick, for onHoverIn.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_onHoverIn(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.onHoverIn = translator.GetDelegate<UIIcon.OnCB>(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same replacing assignment as onClick, for onHoverOut.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_onHoverOut(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.onHoverOut = translator.GetDelegate<UIIcon.OnCB>(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same replacing assignment as onClick, for onPressedDown.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_onPressedDown(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.onPressedDown = translator.GetDelegate<UIIcon.OnCB>(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same replacing assignment as onClick, for onPressedUp.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_onPressedUp(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    UIIcon gen_to_be_invoked = (UIIcon)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.onPressedUp = translator.GetDelegate<UIIcon.OnCB>(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
