// Stand-in for the maker's native ROM library (Rom.Api): errors, release, identifiers, selectable
// state, containers, persistence, configuration check, and the generic results evaluation configuration.

#include "RomApi.h"

using namespace rom;

namespace {

struct GofEvaluationCfg : Obj, Persistable {
    std::string project, cache, gof;
    void write(std::ostream& os) const override {
        os << "romgofcfg ";
        q(q(q(os, project), cache), gof) << '\n';
    }
    void read(std::istream& is, const std::string&) override {
        Reader r(is);
        r.expect("romgofcfg");
        project = r.str();
        cache = r.str();
        gof = r.str();
    }
};

uint32_t hash32(const std::string& s) {
    uint32_t h = 2166136261u;
    for (unsigned char c : s) h = (h ^ c) * 16777619u;
    return h;
}

}  // namespace

// Errors and release
API void RomReleaseException(void* e) { delete static_cast<Error*>(e); }
API const char* RomGetExceptionDescription(void* e) { return e ? static_cast<Error*>(e)->message.c_str() : ""; }
API void* RomFactoryRelease(void* h) { return guard([&] { delete &as<Obj>(h); }); }
API void* RomFactoryReleaseString(void* s) { delete[] static_cast<char*>(s); return nullptr; }

// Identifiers and selectable state
API void* RomSetSolverId(void* h, const char* id) { return guard([&] { as<Obj>(h).solverId = id ? id : ""; }); }
API const char* RomGetSolverId(void* h) { return h ? as<Obj>(h).solverId.c_str() : nullptr; }
API void* RomSetWorkbenchId(void* h, const char* id) { return guard([&] { as<Obj>(h).workbenchId = id ? id : ""; }); }
API const char* RomGetWorkbenchId(void* h) { return h ? as<Obj>(h).workbenchId.c_str() : nullptr; }
API void* RomSelectableEnable(void* h) { return guard([&] { as<Obj>(h).enabled = true; }); }
API void* RomSelectableDisable(void* h) { return guard([&] { as<Obj>(h).enabled = false; }); }
API void* RomSelectableIsEnabled(void* h, int32_t* v) { return guard([&] { *v = as<Obj>(h).enabled; }); }
API void* RomSelectableIsDisabled(void* h, int32_t* v) { return guard([&] { *v = !as<Obj>(h).enabled; }); }

// Containers
API void* RomContainerGetCount(void* h, uint32_t* count) {
    return guard([&] { *count = static_cast<uint32_t>(as<Container>(h).items().size()); });
}
API void* RomContainerGetObject(void* h, uint32_t index, void** obj) {
    return guard([&] {
        auto items = as<Container>(h).items();
        if (index >= items.size()) fail("Container index " + std::to_string(index) + " is out of range.");
        *obj = handle(items[index]);
    });
}
API void* RomContainerIndexOf(void* h, void* item, int32_t* index) {
    return guard([&] {
        auto items = as<Container>(h).items();
        *index = -1;
        for (size_t i = 0; i < items.size(); i++)
            if (handle(items[i]) == item) *index = static_cast<int32_t>(i);
    });
}

// Persistence and check
API void* RomPersistableSave(void* h, const char* file) {
    return guard([&] { writeFile(file, text(as<Persistable>(h))); });
}
API void* RomPersistableResume(void* h, const char* file) {
    return guard([&] {
        auto in = openIn(file);
        as<Persistable>(h).read(in, file);
    });
}
API void* RomPersistableGetHash(void* h, int32_t* hash) {
    return guard([&] { *hash = static_cast<int32_t>(hash32(text(as<Persistable>(h)))); });
}
API void* RomConfigurationCheck(void* h) { return guard([&] { as<Obj>(h).check(); }); }

// Generic results evaluation configuration
API void* RomFactoryCreateGofEvaluationConfiguration(void** u) { return guard([&] { *u = handle(new GofEvaluationCfg()); }); }
API const char* RomGofEvaluationCfgGetProjectFilePath(void* h) { return as<GofEvaluationCfg>(h).project.c_str(); }
API const char* RomGofEvaluationCfgGetSnapshotCacheFilePath(void* h) { return as<GofEvaluationCfg>(h).cache.c_str(); }
API const char* RomGofEvaluationCfgGetGofFilePath(void* h) { return as<GofEvaluationCfg>(h).gof.c_str(); }
API void* RomGofEvaluationCfgSetProjectFilePath(void* h, const char* s) { return guard([&] { as<GofEvaluationCfg>(h).project = s; }); }
API void* RomGofEvaluationCfgSetSnapshotCacheFilePath(void* h, const char* s) { return guard([&] { as<GofEvaluationCfg>(h).cache = s; }); }
API void* RomGofEvaluationCfgSetGofFilePath(void* h, const char* s) { return guard([&] { as<GofEvaluationCfg>(h).gof = s; }); }
